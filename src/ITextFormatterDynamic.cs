/*
 * One interface in Talvetia.UI with a single registration method.
 */
namespace Talvetia.UI
{
    /// <summary>
    /// 文字内容会在运行中变化的界面：文字组件把自己交给它，内容变化时由它刷新
    /// </summary>
    public interface ITextFormatterDynamic
    {
        void SetLanguageSelector(StaticTextLanguageSelector selector);
    }
}
