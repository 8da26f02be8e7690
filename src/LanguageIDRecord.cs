/// <summary>
/// 当前语言的序号（0英文，1简体中文，2繁体中文 ...）
/// </summary>
public static class LanguageIDRecord
{
    public static int LanguageID;
}
