namespace Talvetia.UI
{
    /// <summary>
    /// 文字内容会在运行中变化的界面
    /// </summary>
    public interface ITextFormatterDynamic
    {
    }
}
