/*
 * Toggles the win animation held in this object's first child, and plays the victory song through
 * win whenever it is shown.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using UnityEngine.Events;

public class WinSpineAnimation : MonoBehaviour
{
    private GameObject animationObject;
    public WinLosePaneCallBack win;
    public UnityAction OnEnd;
    private void Awake()
    {
        animationObject = transform.GetChild(0).gameObject;
    }

    // Start is called before the first frame update
    void Start()
    {
        // The child starts hidden, so a SetActive(true) made before this Start runs is undone
        // here.
        animationObject.SetActive(false);
    }

    public void SetActive(bool active)
    {
        animationObject.SetActive(active);
        if (active)
        {
            win.PlaySongOfWin();
        }
    }
}
