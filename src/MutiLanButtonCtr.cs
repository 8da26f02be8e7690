using UnityEngine;

/// <summary>
/// 语言选择界面里的语言按钮
/// </summary>
public class MutiLanButtonCtr : MonoBehaviour
{
    public void SetButton(int lanValue)
    {
        throw new System.NotImplementedException();
    }
}
