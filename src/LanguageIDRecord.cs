/*
 * Keeps the current language index in a static field, saves a chosen index to PlayerPrefs under
 * CURRENT_LAN_ID, and maps the system language onto the same index order.
 */
using UnityEngine;

/// <summary>
/// 当前语言的序号（0英文，1简体中文，2繁体中文 ...）
/// </summary>
public static class LanguageIDRecord
{
    /// <summary>
    /// Not loaded from PlayerPrefs here; it stays 0, English, until something sets it.
    /// </summary>
    public static int LanguageID;

    /// <summary>
    /// 设置里选中的语言：成为当前语言并存下，下次启动沿用
    /// </summary>
    public static void Change(int id)
    {
        LanguageID = id;
        PlayerPrefs.SetInt("CURRENT_LAN_ID", id);
    }

    /// <summary>
    /// 系统语言对应的序号（设置里语言按钮的顺序），没有的语言用英文
    /// </summary>
    public static int SystemLanguageID()
    {
        switch (Application.systemLanguage)
        {
            // Both generic and simplified Chinese map to 1; a system language not listed, such as
            // Japanese, falls to 0.
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
                return 1;
            case SystemLanguage.ChineseTraditional:
                return 2;
            case SystemLanguage.French:
                return 3;
            case SystemLanguage.German:
                return 4;
            case SystemLanguage.Spanish:
                return 5;
            case SystemLanguage.Portuguese:
                return 6;
            case SystemLanguage.Turkish:
                return 7;
            default:
                return 0;
        }
    }
}
