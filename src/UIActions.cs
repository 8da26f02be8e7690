using System;

/// <summary>
/// 界面之间传递的回调，用一次后置空
/// </summary>
public static class UIActions
{
    /// <summary>
    /// 看完广告后关掉广告按钮
    /// </summary>
    public static Action CloseADButton;
    /// <summary>
    /// 看完体力广告后
    /// </summary>
    public static Action WatchedGetStaminaAD;
    /// <summary>
    /// 新手引导的文字打完后
    /// </summary>
    public static Action PrintingFinished;
}
