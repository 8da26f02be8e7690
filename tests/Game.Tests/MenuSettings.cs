// The settings panel's language list as the scene holds it: the list (closed) holding the eight language
// buttons, each with its language id (the settings' order) and its selected mark; and texts that carry a
// StaticTextLanguageSelector.
using UnityEngine;
using UnityEngine.UI;

public partial class MainMenu
{
    public MutiLanButtonCtr[] LanguageButtons;

    /// <summary>The language list on the settings panel (after StandSettings, before its Start).</summary>
    public MainMenu StandLanguages()
    {
        GameObject list = Settings.languageDisplayPanel;
        list.SetActive(false);
        SettigPanel.ControlReference o = Settings.otherObjs;
        Button[] buttons = { o.buttonEn, o.buttonZh, o.buttonFan, o.buttonFa, o.buttonDe, o.buttonXiBanYa, o.buttonPutaoYa, o.buttonTuerQi };
        LanguageButtons = new MutiLanButtonCtr[buttons.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].transform.SetParent(list.transform, false);
            LanguageButtons[i] = Stage.Fill(buttons[i].gameObject.AddComponent<MutiLanButtonCtr>());
            LanguageButtons[i].lanID = i;
        }
        return this;
    }

    /// <summary>A text under parent showing the row of key; a formatter fills the row's {0}.</summary>
    public static Text LanguageText(string key, Transform parent, ITextFormatter formatter = null)
    {
        return Stage.Stand<StaticTextLanguageSelector>(key, s =>
        {
            s.key = key;
            s.hasFormatter = formatter != null;
            s.formatter = formatter;
            s.gameObject.AddComponent<Text>();
        }, parent).GetComponent<Text>();
    }
}
