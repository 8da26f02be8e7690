/*
 * Shows the stamina recovery countdown from GameContext every 0.3 s and copies the current stamina
 * into the win and lose panel texts. The countdown text is hidden each frame while powerFullFlag
 * is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecoverTimeInGame : MonoBehaviour
{
    public Text HpWinPanel;
    public Text HpLosePanle;
    Text recoverTime;

    public GameObject powerFullFlag;
    void Awake()
    {
        recoverTime = GetComponent<Text>();
    }
    void Start()
    {
        InvokeRepeating("UpdateRecoverTime", 0, 0.3f);
    }
    private void Update()
    {
        recoverTime.enabled = !powerFullFlag.activeSelf;
    }
    void UpdateRecoverTime()
    {
        recoverTime.text = GameContext.Instance.UpdateStaminaRecover();
        HpWinPanel.text = GameContext.Instance.GetUserProfiles().stamina.ToString();
        HpLosePanle.text = GameContext.Instance.GetUserProfiles().stamina.ToString();
    }
}
