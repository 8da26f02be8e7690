/// <summary>
/// 升级按钮的动画类型
/// </summary>
public enum ButtonAnimation
{
    MouseDown,
    Vibration,
}
