/// <summary>
/// 音效序号，传给AudioManager.Play
/// </summary>
public static class AudioID
{
    /// <summary>
    /// Same index 0 as AudioModel.SE.clickButton and SEConfigs.BUTTON.
    /// </summary>
    public const int UI弹窗关闭 = 0;
    public const int 特效火花 = 10;
    public const int 战斗开始 = 27;
}
