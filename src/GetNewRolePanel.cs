/*
 * Shows the panel that announces a newly unlocked role. DisplayNewRole reveals the fire or
 * lightning art and wires the use button to close the panel, jump to that role through
 * GameUIController and raise GetNewRole. The close button wired in Start closes the panel and
 * raises GetNewRole without jumping.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GetNewRolePanel : MonoBehaviour
{
    private Button btn;

    [SerializeField]
    private Button go2Use;
    public GameObject FireRole;
    public GameObject LightingRole;

    public UnityEvent GetNewRole;  
    

    private void Awake()
    {
        // Takes the first Button found under this object as the close button.
        btn = GetComponentInChildren<Button>();
    }
    void Start()
    {
        AudioManager.Instance.Play(9);
        btn.onClick.AddListener(() => 
        {
            // Closing deactivates the first child instead of this object, so the component itself
            // stays active.
            transform.GetChild(0).gameObject.SetActive(false);
            if (GetNewRole != null)
            {
                GetNewRole.Invoke();
            }
            // Both role images are hidden, whichever one was shown.
            GameUITool.SetActive(false,FireRole,LightingRole);
        });
    }


    void Update()
    {

    }
    public int NewRoleID
    {
        get
        {
            return 1;
        }
    }

    internal void DisplayNewRole(int id)
    {
        // Ids are compared against the Character enum; any other id shows nothing and wires no
        // button.
        switch (id)
        {
            case (int)Character.Fire:
                FireRole.SetActive(true);
                go2Use.onClick.AddListener(() =>
                {
                    transform.GetChild(0).gameObject.SetActive(false);
                    GameUITool.SetActive(false, FireRole, LightingRole);
                    Debug.Log("跳转到火焰");
                    //调用UI控制器
                    GameUIController.Instance.Jump2FireRole();
                    if (GetNewRole != null)
                    {
                        GetNewRole.Invoke();
                    }
                });        
              
                break;
            case (int)Character.Lightning:
             
                LightingRole.SetActive(true);
                go2Use.onClick.RemoveAllListeners();
                go2Use.onClick.AddListener(() =>
                {
                    transform.GetChild(0).gameObject.SetActive(false);
                    GameUITool.SetActive(false, FireRole, LightingRole);
                    Debug.Log("跳转到雷电");
                    GameUIController.Instance.Jump2LightningRole();
                    if (GetNewRole != null)
                    {
                        GetNewRole.Invoke();
                    }
                });
                break;
            default:
                break;
        }
    }
}
