using UnityEngine;

/// <summary>
/// 按当前语言显示静态文字
/// </summary>
public class StaticTextLanguageSelector : MonoBehaviour
{
    public bool hasFormatter;

    public void Init()
    {
        throw new System.NotImplementedException();
    }

    public void textInit()
    {
        throw new System.NotImplementedException();
    }

    public void buyHpDeduct()
    {
        throw new System.NotImplementedException();
    }
}
