/// <summary>
/// 音效序号，传给AudioManager.Play
/// </summary>
public static class AudioModel
{
    public static class SE
    {
        /// <summary>
        /// clickButton and selectRole share index 0, so both play one sound.
        /// </summary>
        public const int clickButton = 0;
        /// <summary>
        /// 选择角色
        /// </summary>
        public const int selectRole = 0;
        /// <summary>
        /// Index 4 matches GameEnums.SoundTable.LockVoice.
        /// </summary>
        public const int invalidOperate = 4;
        public const int buy = 6;
    }
}
