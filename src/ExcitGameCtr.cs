/*
 * PopOut calls the Android "onExit" method and then pushes an escape action. That action destroys
 * this object, clears the escape stack and pushes a fresh PopOut, so the next back press opens the
 * exit call again.
 */
using MCSingleton;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 退出游戏的控制
/// </summary>
public class ExcitGameCtr : Singleton<ExcitGameCtr>
{
    [SerializeField]
    private GameObject uiObjs;

    [SerializeField]
    private Button excitYes;

    [SerializeField]
    private Button excitNo;


    void Start()
    {
    }

    public void PopOut(UnityAction unityAction = null)
    {
        AndroidCall.Call("onExit");
        EscapeKeyCtr.Instance.AddDirections(() =>
        {
            Destroy(gameObject);
            EscapeKeyCtr.Instance.ClearAllDirections();
            EscapeKeyCtr.Instance.AddDirections(() => ExcitGameCtr.Instance.PopOut());
        });
    }
}
