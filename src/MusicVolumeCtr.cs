using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背景音乐的开关，开是1，关是-1
/// </summary>
public class MusicVolumeCtr : MonoBehaviour
{
    public Button button;
    public Image fill;
    public Transform offPos;
    public Transform onPos;

    public virtual void Start()
    {
        throw new System.NotImplementedException();
    }

    public virtual void OnButtonClick()
    {
        throw new System.NotImplementedException();
    }

    public void Move(int onOff)
    {
        throw new System.NotImplementedException();
    }
}
