/// <summary>
/// 音效序号，传给AudioManager.Play
/// </summary>
public static class AudioEvent
{
    /// <summary>
    /// 弹出获得奖励界面
    /// </summary>
    public const int UI_PLAYERGETASSET = 3;
}
