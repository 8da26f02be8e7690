// The pre-battle panel: the level's stamina cost and stars, Fight's fly-in to the battle, the stamina check.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PreBattleTests : GameTest
{
    /// <summary>
    /// The context that StandPanel's Boot returns; the tests read the player's profile from it.
    /// </summary>
    GameContext context;

    /// <summary>The main menu holding the panel (hidden by its Start); the rest of the menu blank.</summary>
    SelectSkillPanel StandPanel()
    {
        // Both flags are set before Boot, which then has to reach scene 2.
        PlayerPrefs.SetInt("WatchedPlot", 1);
        PlayerPrefs.SetInt("Tutorial1", 1);
        context = Boot();
        Assert.True(RunUntilScene(2));
        for (int i = 0; i < 28; i++)
        {
            // Registers clips under "Sound/0" to "Sound/27".
            EngineHost.RegisterResource("Sound/" + i, new AudioClip());
        }
        Stage.Stand<CanvasRoot>("Canvas");
        PlayerPrefs.SetInt("Tutorial", 100);
        Stage.Stand<TutorialManager>("TutorialManager", t =>
        {
            t.FullScreenTranslucentBlack.SetActive(false);
            t.tutorialTipsEn = Stage.Fill(ScriptableObject.CreateInstance<TutorialEn>());
        });
        Stage.Stand<GameUIController>("GameUIController", c =>
        {
            c.enabled = false;
            // The buy-stamina panel is the blank parent that AdButton makes; the second test
            // checks whether it is active.
            c.popOutPanel.buyHpPanel = new PopOutPanel.BuyHpPanel { BuyHpPanelObj = AdButton("BuyHpPanel").transform.parent.gameObject };
            c.popOutPanel.BgPanel = new GameObject("BgPanel");
            c.buyHpInstance.gameObject.SetActive(false);
            AdButton("AD").transform.SetParent(c.buyHpInstance.transform);
        });
        // A bare object with this name at the scene root.
        new GameObject("FlyStaminaPosition");
        SelectSkillPanel panel = Stage.Stand<SelectSkillPanel>("SelectSkillPanel", p =>
        {
            Stage.Make<Button>("HpAddButton", p.hp);
            Stage.Make<Text>("staminaTextTop", p.hp);
            p.roleManager.gameObject.SetActive(false);
            // The stars are made in order 1 to 3, so GetComponentsInChildren returns them in that
            // order for Stars and the objectives array.
            for (int i = 1; i <= 3; i++)
            {
                Stage.Fill(Stage.Make<EnterGameTip>("Star" + i, p.transform)).orderID = i;
            }
        });
        // One step runs the Starts; after it, the panel is hidden.
        EngineHost.Step();
        return panel;
    }

    /// <summary>A blank ad button (image, button, its icon) under a blank panel.</summary>
    static ADButton AdButton(string panel)
    {
        // The image is both the button's image and the ADButton's object, and the icon is in place
        // before ADButton is added.
        Image image = Stage.Make<Image>("ADButton", new GameObject(panel).transform);
        image.gameObject.AddComponent<Button>().image = image;
        new GameObject("Icon").transform.SetParent(image.transform);
        return image.gameObject.AddComponent<ADButton>();
    }

    /// <summary>What a level button does: the level to play, the panel shown and filled.</summary>
    static void Open(SelectSkillPanel panel, int level)
    {
        // The profile's level is set before InitPanel runs, so the panel reads the same level it
        // is given.
        GameContext.Instance.GetUserProfiles().curGameLevelIndex = level;
        panel.gameObject.SetActive(true);
        panel.gameObject.SendMessage("InitPanel", level);
    }

    static bool[] Stars(SelectSkillPanel panel)
    {
        // Each star's lit flag, in child order.
        return System.Array.ConvertAll(panel.GetComponentsInChildren<EnterGameTip>(), s => s.lightStar.activeSelf);
    }

    [Fact]
    public void PanelShowsCostAndStarsAndFightSpendsStaminaThenOpensTheBattle()
    {
        SelectSkillPanel panel = StandPanel();
        Assert.False(panel.gameObject.activeSelf);
        // The stars for true, false, true are encoded after a leading character, and the string is
        // padded with nines; they are read back for level 1.
        context.GetUserProfiles().encodedLevelResult = "0" + context.EncodeLevelResult(new[] { true, false, true }) + new string('9', 100);
        // The selected role 1 leads to the hero name checked after Fight.
        PlayerPrefs.SetInt("LastSelectRoleID", 1);
        Open(panel, 1);

        // The level costs 1 and the top bar shows 10, so Fight leaves 10 - 1 = 9.
        Assert.Equal("1", panel.staminaText.text);
        Assert.Equal("10", panel.hp.Find("staminaTextTop").GetComponent<Text>().text);
        Assert.Equal(new[] { true, false, true }, Stars(panel));
        EnterGameTip[] objectives = panel.GetComponentsInChildren<EnterGameTip>();
        Assert.Equal(18, objectives[1].GetParameterAtStart());
        Assert.Equal(8, objectives[2].GetParameterAtStart());

        panel.OnFightPressed();
        Assert.Equal(9, context.GetUserProfiles().stamina);
        // Within two seconds, Fight goes to scene 4 and marks the game as running.
        Assert.True(RunUntilScene(4, 2f));
        Assert.True(GameContext.gaming);
        Assert.Equal("huoyan", context.heroName);

        // The loader in scene 4 goes on to scene 3 within ten seconds, and the stamina stays at 9.
        Stage.Stand<EnterGameLoading>("Loader");
        Assert.True(RunUntilScene(3, 10f));
        Assert.Equal(9, context.GetUserProfiles().stamina);

        // The battle opens with the objectives shown (before its input is turned on).
        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource));
        camera.tag = "MainCamera";
        BeforeFightingUI start = Stage.Stand<BeforeFightingUI>("BeforeFightingUI", b =>
        {
            Transform tips = Stage.Make<RectTransform>("Tips", b.transform);
            // Tips is moved to be the first child of the start UI.
            tips.SetSiblingIndex(0);
            Stage.Make<RectTransform>("Title", tips);
            Stage.Make<RectTransform>("Start", tips);
        });
        EngineHost.Run(1f);
        Assert.True(start.transform.Find("Tips/Title").gameObject.activeInHierarchy);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TooLittleStaminaOpensTheBuyPanelAndInfiniteStaminaSpendsNothing()
    {
        SelectSkillPanel panel = StandPanel();
        context.GetUserProfiles().stamina = 0;
        Open(panel, 1);

        panel.OnFightPressed();
        // With 0 stamina, Fight stays in scene 2, takes nothing and shows the buy panel instead.
        EngineHost.Run(1.5f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, context.GetUserProfiles().stamina);
        Assert.True(GameUIController.Instance.popOutPanel.buyHpPanel.BuyHpPanelObj.activeSelf);

        // With infinite stamina, the same Fight goes on to scene 4 and the stamina stays at 0.
        context.GetUserProfiles().isInfinitePower = 1;
        panel.OnFightPressed();
        Assert.True(RunUntilScene(4, 2f));
        Assert.Equal(0, context.GetUserProfiles().stamina);
        Assert.Empty(Exceptions);
    }
}
