// Languages: a language chosen in the settings' list is marked, becomes current and is kept across
// restarts (the first start takes the system language's); texts with a language selector show the
// current language's row for their key (data/language), with its font and size and the values their
// formatter gives.
using System;
using System.Globalization;
using DataConfig;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests : GameTest
{
    /// <summary>
    /// Reads, in button order, which language buttons show their selected mark.
    /// </summary>
    static bool[] Marks(MainMenu menu)
    {
        return Array.ConvertAll(menu.LanguageButtons, b => b.selected.activeSelf);
    }

    /// <summary>
    /// The expected marks are eight flags with only the given index set; Only(1) is false, true,
    /// then six falses.
    /// </summary>
    static bool[] Only(int id)
    {
        bool[] marks = new bool[8];
        marks[id] = true;
        return marks;
    }

    [Fact]
    public void ChoosingALanguageInTheSettingsSwitchesTheTextsAndIsKept()
    {
        MainMenu menu = MainMenu.Open(Boot).StandSettings().StandLanguages();
        // The label for key LEVEL first shows the English row, "[en] LEVEL", in LatinFont at size
        // 28.
        Text label = MainMenu.LanguageText("LEVEL", menu.Canvas.transform);
        Text buys = MainMenu.LanguageText("BuyStaminaTimes", menu.BuyHp.transform, menu.BuyHp);
        EngineHost.Step();
        Assert.Equal(Only(0), Marks(menu));
        Assert.Equal(new object[] { "[en] LEVEL", "LatinFont", 28 }, new object[] { label.text, label.font.name, label.fontSize });

        menu.Side.Setting.onClick.Invoke();
        menu.Settings.languageDisplay.onClick.Invoke();
        Assert.True(menu.Settings.languageDisplayPanel.activeSelf);
        // Clicking the zh button marks it at once. LanguageID and the label change only after the
        // short run, to the Chinese row in ChineseFont at size 30.
        menu.Settings.otherObjs.buttonZh.onClick.Invoke();
        Assert.Equal(Only(1), Marks(menu));
        EngineHost.Run(0.1f);
        Assert.Equal(1, LanguageIDRecord.LanguageID);
        Assert.Equal(new object[] { "等级", "ChineseFont", 30 }, new object[] { label.text, label.font.name, label.fontSize });
        menu.Settings.CloseLanguagePanel();
        // The buy-stamina text opened after the switch formats the current language's row with the
        // 3 buys left.
        menu.Top.hp.button.onClick.Invoke();
        EngineHost.Run(1.1f);
        Assert.Equal("[zh] BuyStaminaTimes 3", buys.text);
        Assert.Empty(Exceptions);

        // A restart on the same prefs file reads the saved id 1 back and marks its button.
        menu = MainMenu.Open(Restart).StandSettings().StandLanguages();
        EngineHost.Step();
        Assert.Equal(1, LanguageIDRecord.LanguageID);
        Assert.Equal(Only(1), Marks(menu));
    }

    [Fact]
    public void AnUpgradeLabelIsTheCurrentLanguagesRowForItsType()
    {
        Boot();
        LevelUpItem item = Stage.Stand<LevelUpItem>("LevelUpItem");
        UpgradeEffectItem hp = new UpgradeEffectItem(UpgradeType.HP, "1", "2");
        string[] shown = new string[3];
        int[] languages = { 0, 1, 7 };
        for (int i = 0; i < 3; i++)
        {
            // LanguageID is set directly and Init called again, so the label follows the id read
            // at Init. Ids 0, 1 and 7 give the en, zh and tr rows with the fonts asserted below.
            LanguageIDRecord.LanguageID = languages[i];
            item.Init(hp);
            shown[i] = item.textImaDiscription.text + " " + item.textImaDiscription.font.name + " " + item.textImaDiscription.fontSize;
        }
        Assert.Equal(new[] { "[en] HP LatinFont 28", "血量 ChineseFont 30", "[tr] HP LatinFont 28" }, shown);
        // An unknown key yields null rather than an exception.
        Assert.Null(StaticTextLanguagePackageManager.Instance.GetLanguageItemData("NoSuchKey"));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void FormattedTextsShowTheBuysLeftAfterABuyAndTheLevelChosen()
    {
        MainMenu menu = MainMenu.Open(Boot).StandBuyStamina();
        Text buys = MainMenu.LanguageText("BuyStaminaTimes", menu.BuyHp.transform, menu.BuyHp);
        // 100 diamonds are enough for the buy below.
        GameContext.Instance.GetUserProfiles().diamond = 100;
        menu.Top.hp.button.onClick.Invoke();
        EngineHost.Run(1.1f);
        Assert.Equal("[en] BuyStaminaTimes 3", buys.text);
        // One buy and collecting the stamina lower the buys left from 3 to 2, and the text shows
        // it after the run.
        menu.BuyHp.BuyBtn.onClick.Invoke();
        menu.BuyHp.getStamina.button.onClick.Invoke();
        EngineHost.Run(1f);
        Assert.Equal("[en] BuyStaminaTimes 2", buys.text);

        Text title = null;
        // The setup callback adds the children the panel looks up by name and deactivates
        // roleManager before Start runs. It also makes the LevelTitle text under the panel.
        SelectSkillPanel panel = Stage.Stand<SelectSkillPanel>("SelectSkillPanel", p =>
        {
            Stage.Make<Button>("HpAddButton", p.hp);
            Stage.Make<Text>("staminaTextTop", p.hp);
            p.roleManager.gameObject.SetActive(false);
            title = MainMenu.LanguageText("LevelTitle", p.transform, p);
        }, menu.Canvas.transform);
        EngineHost.Step();
        panel.gameObject.SetActive(true);
        // InitPanel with 7 formats the title with that level number.
        panel.gameObject.SendMessage("InitPanel", 7);
        Assert.Equal("[en] LevelTitle 7", title.text);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TheFirstStartTakesTheSystemLanguageThenTheSavedOne()
    {
        // The UI culture is saved here and restored in finally, so later tests do not run under
        // German or Chinese.
        CultureInfo system = CultureInfo.CurrentUICulture;
        try
        {
            // A first start with no saved language takes the system's: de-DE gives id 4.
            CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
            Boot();
            Assert.Equal(4, LanguageIDRecord.LanguageID);
            // Once an id is saved, a changed system language no longer counts, so the id stays 4.
            CultureInfo.CurrentUICulture = new CultureInfo("zh-TW");
            Restart();
            Assert.Equal(4, LanguageIDRecord.LanguageID);
            // Deleting the prefs file makes the next start a first start again, so zh-TW gives id
            // 2.
            System.IO.File.Delete(prefsFile);
            Restart();
            Assert.Equal(2, LanguageIDRecord.LanguageID);
        }
        finally
        {
            CultureInfo.CurrentUICulture = system;
        }
    }
}
