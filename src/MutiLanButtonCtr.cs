/*
 * Each language button shows its selected mark only when SetButton receives its own lanID.
 */
using UnityEngine;

/// <summary>
/// 语言选择界面里的语言按钮
/// </summary>
public class MutiLanButtonCtr : MonoBehaviour
{
    //这个按钮的语言序号（0英文，1简体中文 ...）
    public int lanID;
    //选中标记
    public GameObject selected;

    public void SetButton(int lanValue)
    {
        selected.SetActive(lanValue == lanID);
    }
}
