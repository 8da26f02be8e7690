/// <summary>
/// Nests SoundTable; its values 0 and 4 match AudioModel.SE.clickButton and invalidOperate.
/// </summary>
public static class GameEnums
{
    /// <summary>
    /// 音效序号，传给AudioManager.Play
    /// </summary>
    public enum SoundTable
    {
        ButtonsClickVoice = 0,
        LockVoice = 4,
    }
}
