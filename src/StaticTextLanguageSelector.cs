/*
 * Shows one keyed line of the current language on the attached Text. Its font and size come from
 * that same line. When hasFormatter is set, Awake registers this component with a formatter that
 * changes its values at runtime. That formatter later calls textInit or buyHpDeduct, and both
 * simply run Init again so that the new values are filled in. Update compares the language last
 * shown with LanguageIDRecord.LanguageID. It calls Init whenever they differ, so a language change
 * shows up within a frame.
 */
using DataConfig;
using Talvetia.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 按当前语言显示静态文字
/// </summary>
public class StaticTextLanguageSelector : MonoBehaviour
{
    //语言包里这段文字的 item
    public string key;
    //文字里有 {0} 等，由 formatter 给出数值
    public bool hasFormatter;
    /// <summary>
    /// Read only when hasFormatter is true; it supplies the arguments for the placeholders in the
    /// content.
    /// </summary>
    public ITextFormatter formatter;

    //文字当前显示的语言，-1 还没显示过
    private int shownLanguageID = -1;

    void Awake()
    {
        //数值会在运行中变化的界面拿到这个文字，数值变了再叫它刷新
        if (hasFormatter)
        {
            // The dynamic interface is checked first; BuyHpPanelCtr is registered only when the
            // formatter is not dynamic.
            if (formatter is ITextFormatterDynamic)
            {
                ((ITextFormatterDynamic)formatter).SetLanguageSelector(this);
            }
            else if (formatter is BuyHpPanelCtr)
            {
                ((BuyHpPanelCtr)formatter).SetLanguageSelector(this);
            }
        }
    }

    //当前语言换了（设置里选了别的语言）就换成那个语言的文字
    void Update()
    {
        // shownLanguageID starts at -1, so the first Update always calls Init, even without a
        // language change.
        if (shownLanguageID != LanguageIDRecord.LanguageID)
        {
            Init();
        }
    }

    /// <summary>
    /// 显示当前语言里 key 这一行：内容（填入 formatter 的数值）、字体、字号
    /// </summary>
    public void Init()
    {
        // The key must exist in the current package, otherwise data is null and the lines below
        // throw.
        LanguageItemData data = StaticTextLanguagePackageManager.Instance.GetLanguageItemData(key);
        Text text = GetComponent<Text>();
        text.text = hasFormatter ? string.Format(data.Content, formatter.GetParameterAtStart()) : data.Content;
        text.font = StaticTextLanguagePackageManager.Instance.GetFont(data.Font);
        text.fontSize = data.Fontsize;
        // Recorded last, after the text, font and size are all set; Update keeps retrying Init
        // until this line is reached.
        shownLanguageID = LanguageIDRecord.LanguageID;
    }

    /// <summary>
    /// 关卡面板打开时：填入所选关卡
    /// </summary>
    public void textInit()
    {
        Init();
    }

    /// <summary>
    /// 买体力后：填入剩余的购买次数
    /// </summary>
    public void buyHpDeduct()
    {
        Init();
    }
}
