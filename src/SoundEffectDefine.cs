/// <summary>
/// 音效序号，传给AudioManager.Play
/// </summary>
public static class SoundEffectDefine
{
    public const int UI_COMMON_CLICK = 0;
    public const int UI_COMMON_CLICK_INVALID = 4;
    /// <summary>
    /// 暂停菜单按钮的展开与收起
    /// </summary>
    public const int UI_PAUSED_BTNS_PULL_UP_SHRINK = 0;
}
