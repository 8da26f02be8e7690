// Tips: the pop-out tips (Resources "GameTipsPool", GameStart.RegisterTips: the tables of data/tips)
// show the current language's line, go away and follow a language switch; the loading screen shows
// one of its eight tips; a monster met first opens its row of the language's enemy table.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TipsTests : GameTest
{
    /// <summary>
    /// Tags in language id order, 0 as en through 7 as tr, matching the prefix of each expected
    /// line.
    /// </summary>
    static readonly string[] Tags = { "en", "zh", "zh-Hant", "fr", "de", "es", "pt", "tr" };

    [Fact]
    public void APopOutTipShowsTheLanguagesLineGoesAwayAndFollowsASwitch()
    {
        MainMenu menu = MainMenu.Open(Boot).StandSettings().StandLanguages();
        EngineHost.Step();
        // The grey buy button in the stamina purchase raises tip 5 in English, and two seconds
        // later it is gone.
        menu.Top.hp.button.onClick.Invoke();
        menu.BuyHp.GrayBuyBtn.onClick.Invoke();
        Assert.Equal("[en] tip 5", Shown(menu));
        EngineHost.Run(2f);
        Assert.Null(Shown(menu));

        // After switching to Chinese through the settings' language list, the same button shows
        // the zh line, so a tip reads the language when it is created.
        menu.Side.Setting.onClick.Invoke();
        menu.Settings.languageDisplay.onClick.Invoke();
        menu.Settings.otherObjs.buttonZh.onClick.Invoke();
        EngineHost.Run(0.1f);
        menu.BuyHp.GrayBuyBtn.onClick.Invoke();
        Assert.Equal("价格高于体力", Shown(menu));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void EachLanguageHasTheNumberedAndTheNamedTips()
    {
        MainMenu menu = MainMenu.Open(Boot);
        // For every language id, both a numbered tip and the SpellsSkillLocked type, expected as
        // tip 12, must resolve to that language's row.
        for (int id = 0; id < 8; id++)
        {
            LanguageIDRecord.LanguageID = id;
            GamePopOutTips.Instance.CreateTip(9);
            Assert.Equal("[" + Tags[id] + "] tip 9", Shown(menu));
            GamePopOutTips.Instance.CreateTip((int)GamePopOutTips.PopOutTipType.SpellsSkillLocked);
            Assert.Equal("[" + Tags[id] + "] tip 12", Shown(menu));
        }
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TheLoadingScreenShowsOneOfItsTipsInTheCurrentLanguage()
    {
        Boot();
        Assert.True(RunUntilScene((int)SceneBuildIndex.Plot));
        // The language is set after the Plot scene is reached and before scene 4 loads, so the
        // loading scene reads Chinese.
        LanguageIDRecord.LanguageID = 1;
        // The tips' rows: the scene's keys, which data/language has no rows for.
        ZhLanguage zh = (ZhLanguage)Resources.Load("Language/ZhLanguage");
        // Rows LoadingTip0 to LoadingTip7 are appended to the zh table so that the scene's keys
        // resolve.
        zh.dataArray = zh.dataArray.Concat(Enumerable.Range(0, 8).Select(i => new ZhLanguageData { Item = "LoadingTip" + i, Content = "提示" + i })).ToArray();
        SceneManager.LoadScene(4);
        Assert.True(RunUntilScene(4, 1f));
        // Each child text is tagged with its key before the controller starts. After a frame
        // exactly one must stay active, and its text must match its own sibling index, so the tip
        // shown is the row at its position.
        EnterGameTipsCtr tips = Stage.Stand<EnterGameTipsCtr>("Tips", t =>
        {
            for (int i = 0; i < 8; i++)
            {
                MainMenu.LanguageText("LoadingTip" + i, t.transform);
            }
        });
        EngineHost.Step();
        UnityEngine.UI.Text[] shown = tips.GetComponentsInChildren<UnityEngine.UI.Text>();
        Assert.Single(shown);
        Assert.Equal("提示" + shown[0].transform.GetSiblingIndex(), shown[0].text);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void AMonsterMetFirstOpensTheLanguagesRowOfItsIndex()
    {
        NewEnemyTipsCtr window = null;
        Battle.Open(Boot, 0, c =>
        {
            LanguageIDRecord.LanguageID = 7;
            // ~1 leaves only bit 0 of the record clear, and the window is expected to open on
            // enemy 0's row.
            c.GetUserProfiles().mobTipsRecord1 = ~1;
            // The window is stood on each scene load with the Turkish enemy table, since language
            // 7 is tr.
            SceneManager.sceneLoaded += (scene, mode) => window = Stage.Stand<NewEnemyTipsCtr>("NewEnemyTips",
                n => n.tuerQiPackage = GameStart.LoadAsset<NewEnemyTuerQiLanPackage>("enemies/NewEnemyTuerQiLanPackage"));
        });
        Assert.True(window.window.activeSelf);
        Assert.Equal("[tr] enemy 0|[tr] enemy 0 desc|[tr] enemy 0 attack|[tr] enemy 0 hp",
            string.Join("|", window.enemyName.text, window.enemyDesc.text, window.attLevel.text, window.hpLevel.text));
        // Closing the window must bring the time scale back to 1.
        window.closeButton.onClick.Invoke();
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Exceptions);
    }

    /// <summary>The text of the newest pop-out tip on the canvas, or null.</summary>
    static string Shown(MainMenu menu)
    {
        TipInGame tip = menu.Canvas.GetComponentsInChildren<TipInGame>().LastOrDefault();
        return tip == null ? null : tip.content.text;
    }
}
