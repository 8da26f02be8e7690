/// <summary>
/// 音效序号，传给AudioManager.Play
/// </summary>
public static class SEConfigs
{
    public const int BUTTON = 0;
    /// <summary>
    /// 新手引导弹出
    /// </summary>
    public const int GUIDE = 8;
}
