// The chapter's level map: each level button locked, passed or current from the saved results, a
// locked level shaking, an open one opening the pre-battle panel, the map centred on the last level
// played; and the older map parts.
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelMapTests : GameTest
{
    /// <summary>
    /// Each test builds the scene with StandMap, opens the map with OpenMap and reads the buttons
    /// back through Level and Shown. These fields hold what StandMap builds so the helpers can
    /// reach it.
    /// </summary>
    Sprite[] starSprites;
    GameObject canvas;
    GameObject mapRoot;
    /// <summary>
    /// Its ButtonsParent holds the chapter's 25 buttons in order, so Level(i) returns sibling i.
    /// </summary>
    LevelMapScroll_mc levelScroll;

    /// <summary>
    /// Starts the game up to the main menu, saves the results (one character a level from level 0)
    /// and stands up what the map finds in that scene, the map itself closed.
    /// </summary>
    GameContext StandMap(string results, int curLevel)
    {
        // WatchedPlot and Tutorial1 are saved before Boot so that the loader ends in scene 2
        // instead of the story or the tutorial.
        PlayerPrefs.SetInt("WatchedPlot", 1);
        PlayerPrefs.SetInt("Tutorial1", 1);
        GameContext context = Boot();
        Assert.True(RunUntilScene(2));
        // The saved string holds one character per level from level 0 and is padded to 101
        // characters with '9'. For example, "0"+"732777"+"0" is 8 characters and gains 93. The
        // tests expect padded levels to read locked.
        context.GetUserProfiles().encodedLevelResult = results.PadRight(101, '9');
        context.GetUserProfiles().curLevelIndex = curLevel;
        PlayerPrefs.SetInt("Tutorial", 100);
        starSprites = new[] { new Sprite(), new Sprite(), new Sprite() };
        // Registers Sound/0 to Sound/4, so loads of those paths find a clip.
        for (int i = 0; i < 5; i++)
        {
            EngineHost.RegisterResource("Sound/" + i, new AudioClip());
        }
        canvas = new GameObject("Canvas", typeof(RectTransform));
        Stage.Stand<SelectSkillPanel>("selectSkillPanel", p =>
        {
            GameStart.Child<Button>(p.hp.gameObject, "HpAddButton");
            GameStart.Child<Text>(p.hp.gameObject, "staminaTextTop");
            p.roleManager.gameObject.SetActive(false);
        }, canvas.transform);
        Stage.Stand<GameDataCache>("GameDataCache");
        Stage.Stand<TutorialManager>("TutorialManager", t =>
        {
            t.FullScreenTranslucentBlack.SetActive(false);
            t.tutorialTipsEn = Stage.Fill(ScriptableObject.CreateInstance<TutorialEn>());
        });

        // The root stays inactive until OpenMap turns it on, so the map sets itself up for the
        // chapter and level saved just before.
        mapRoot = new GameObject("ChooseLevelMap", typeof(RectTransform));
        mapRoot.SetActive(false);
        mapRoot.transform.SetParent(canvas.transform, false);
        Titles(Stage.Stand<ChapterTitleCtr>("ChapterTitle", null, mapRoot.transform).transform);
        Stage.Stand<BigTitleCtr>("BigTitle", t => Titles(t.transform), mapRoot.transform);
        Stage.Stand<CenteringUITool>("ChapterScroll", c => c.gameObject.AddComponent<ScrollRect>(), mapRoot.transform);
        Stage.Stand<MapScroll>("PageScroll", c => c.gameObject.AddComponent<ScrollRect>(), mapRoot.transform);
        levelScroll = Stage.Stand<LevelMapScroll_mc>("LevelMapScroll", m =>
        {
            m.gameObject.AddComponent<ScrollRect>();
            // The buttons sit under Map, so the y of Map's anchoredPosition that the tests read
            // scrolls all of them.
            m.ButtonsParent.SetParent(m.Map, false);
            // A chapter has 25 buttons, and only the last (index 24) is made a boss level.
            for (int i = 0; i < 25; i++)
            {
                StandButton(m.ButtonsParent, i);
            }
        }, mapRoot.transform);
        EngineHost.Step();
        return context;
    }

    /// <summary>
    /// Gives a title one child per chapter, Chapter1 to Chapter4; the tests check which one is
    /// active.
    /// </summary>
    static void Titles(Transform parent)
    {
        for (int i = 0; i < 4; i++)
        {
            Stage.Make<RectTransform>("Chapter" + (i + 1), parent);
        }
    }

    /// <summary>A level button as the map's prefab holds it: normal and boss art, stars, chest.</summary>
    void StandButton(Transform parent, int i)
    {
        Stage.Stand<LevelBtnCtr>("LevelBtn" + (i + 1), b =>
        {
            // The 100-unit spacing is what the scroll numbers come from: centring button 2 puts
            // Map at 200, and button 24 lies at -2400.
            b.transform.localPosition = new Vector3(0, -100 * i, 0);
            b.IsBossLevel = i == 24;
            b.gameObject.AddComponent<Image>();
            // The tests invoke onClick, which reaches ClickButton the same way a tap would.
            b.gameObject.AddComponent<Button>().onClick.AddListener(b.ClickButton);
            b.gameObject.AddComponent<ClickShake>();
            Group(b, "Normal", "NormalButton", "NormalButtonPassed", "PlayingNormal");
            Group(b, "Boss", "BossButton", "BossButtonPassed", "PlayingBoss");
            Stage.Stand<StarLevelCtr>("Stars", s =>
            {
                for (int k = 0; k < 3; k++)
                {
                    Stage.Make<Image>("Star" + k, s.transform);
                }
                foreach (string f in new[] { "LeftSprites", "MiddleSprites", "RightSprites" })
                {
                    // All three slot arrays share starSprites, so Shown's check for starSprites[2]
                    // holds for every slot.
                    Set(s, f, starSprites);
                }
            }, b.transform);
            Stage.Stand<TreasureChestStateCtr>("Chest", null, b.transform);
        }, parent);
    }

    /// <summary>
    /// Moves each named private art object of the button into a new Normal or Boss group and gives
    /// it an Image. Shown later reads those same objects.
    /// </summary>
    static void Group(LevelBtnCtr button, string name, params string[] fields)
    {
        Transform group = Stage.Make<RectTransform>(name, button.transform);
        foreach (string f in fields)
        {
            GameObject art = Get<GameObject>(button, f);
            art.transform.SetParent(group, false);
            art.AddComponent<Image>();
        }
    }

    static T Get<T>(object target, string field)
    {
        // Reads a private instance field by reflection. A wrong name makes GetField return null
        // and this line throw NullReferenceException.
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Saves the chapter both in GameInfo.ChapterID and in LastPlayingChapter. It switches the root
    /// off and then on, so each call enables the map again for that chapter, and it runs two frames
    /// before the asserts read it.
    /// </summary>
    void OpenMap(int chapter)
    {
        mapRoot.SetActive(false);
        GameInfo.ChapterID = chapter;
        PlayerPrefs.SetInt("LastPlayingChapter", chapter);
        mapRoot.SetActive(true);
        EngineHost.Step();
        EngineHost.Step();
    }

    LevelBtnCtr Level(int sibling)
    {
        return levelScroll.ButtonsParent.GetChild(sibling).GetComponent<LevelBtnCtr>();
    }

    /// <summary>What the button shows: locked, passed, current; its stars; its chest.</summary>
    string Shown(LevelBtnCtr b)
    {
        // Checks from playing to passed to plain art, so a button with playing art active reads
        // "current" whatever else is on. "none" means that none of the six art objects is active.
        string state = Get<GameObject>(b, "PlayingNormal").activeInHierarchy || Get<GameObject>(b, "PlayingBoss").activeInHierarchy ? "current"
            : Get<GameObject>(b, "NormalButtonPassed").activeInHierarchy || Get<GameObject>(b, "BossButtonPassed").activeInHierarchy ? "passed"
            : Get<GameObject>(b, "NormalButton").activeInHierarchy || Get<GameObject>(b, "BossButton").activeInHierarchy ? "locked" : "none";
        // Counts the star images that carry starSprites[2] and are not fully clear, so "passed 2"
        // means two such images.
        int stars = b.GetComponentInChildren<StarLevelCtr>().GetComponentsInChildren<Image>()
            .Count(i => i.sprite == starSprites[2] && i.color != Color.clear);
        // Looked up including inactive objects, so a hidden chest is still found and prints
        // nothing.
        TreasureChestStateCtr chest = b.GetComponentInChildren<TreasureChestStateCtr>(true);
        // An inactive chest prints nothing, a closed one " chest", an opened one " opened chest",
        // and one with neither face active " ?".
        string chestShown = !chest.gameObject.activeSelf ? "" : chest.closedChest.activeSelf ? " chest" : chest.openedChest.activeSelf ? " opened chest" : " ?";
        return state + " " + stars + chestShown;
    }

    [Fact]
    public void TheMapShowsTheChapterAndAnOpenLevelOpensThePreBattlePanel()
    {
        // Button i shows level i + 1 with level 7 current, so buttons 0 to 5 read passed, button 6
        // reads current, and button 7, the first padded level, reads locked.
        GameContext context = StandMap("0" + "732777" + "0", 7);
        // Redeeming chest 5 marks button 4 (level 5) as opened, while button 17 keeps a closed
        // chest.
        context.chestMgr.RedeemChest(5);
        OpenMap(0);

        Assert.Equal(StageState.StageName.ChooseLevel, StageState.stageName);
        Assert.True(mapRoot.transform.Find("ChapterTitle/Chapter1").gameObject.activeSelf);
        Assert.False(mapRoot.transform.Find("ChapterTitle/Chapter2").gameObject.activeSelf);
        // Chapter 0 puts the chapter scroll at its top, 1; the next test expects 2/3 for chapter
        // 1.
        Assert.Equal(1f, mapRoot.GetComponentInChildren<CenteringUITool>().GetComponent<ScrollRect>().verticalNormalizedPosition);
        Assert.Equal(new[] { "passed 3", "passed 2", "passed 1", "passed 3", "passed 3 opened chest", "passed 3", "current 0", "locked 0" },
            Enumerable.Range(0, 8).Select(i => Shown(Level(i))));
        Assert.Equal("locked 0 chest", Shown(Level(17)));
        // The locked label shows the level number, so button 9 reads 10.
        Assert.Equal("10", Get<Text>(Level(9), "LevelNumTextLocked").text);

        // Counts the engine log lines that mention an audio clip, to compare the sound made by one
        // click.
        System.Func<int> plays = () => EngineHost.Logs.Count(l => l.Contains("audioclip=="));
        int before = plays();
        // Button 9 is past the current level, so the click shakes it instead of opening the panel:
        // it has moved after 0.1 s and is back at (0, -900, 0) by 0.4 s.
        Level(9).GetComponent<Button>().onClick.Invoke();
        int once = plays() - before;
        EngineHost.Run(0.1f);
        Assert.NotEqual(new Vector3(0, -900, 0), Level(9).transform.localPosition);
        EngineHost.Run(0.3f);
        Assert.Equal(new Vector3(0, -900, 0), Level(9).transform.localPosition);
        Assert.False(GameDataCache.Instance.skillPanel.activeSelf);
        Level(9).gameObject.SetActive(false); // shown again, a locked level still shakes once a click
        Level(9).gameObject.SetActive(true);
        before = plays();
        Level(9).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(once, plays() - before);
        EngineHost.Run(0.4f);

        // Button 2 is level 3, already passed. The click opens the pre-battle panel, makes 3 the
        // chosen level and shows level 3's stamina cost.
        Level(2).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(3, context.GetUserProfiles().curGameLevelIndex);
        Assert.True(GameDataCache.Instance.skillPanel.activeSelf);
        Assert.Equal(context.levelDatas[3].stamina.ToString(), GameDataCache.Instance.skillPanel.GetComponent<SelectSkillPanel>().staminaText.text);

        OpenMap(0);
        // Reopening centres the last chosen level 3, which is button 2 at -200, so Map sits at
        // 200.
        Assert.Equal(200f, levelScroll.Map.anchoredPosition.y);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void ALaterChapterCountsItsLevelsOnAndCentresTheLevelLastChosenInIt()
    {
        // Levels 1 to 26 hold '7', level 27 holds '1' and level 28 is current. Chapter 1's buttons
        // begin at level 26, so they read passed 3, passed 1, current, locked.
        GameContext context = StandMap("0" + new string('7', 26) + "10", 28);
        context.GetUserProfiles().curGameLevelIndex = 29;
        // Level 29 is button 3 (29 − 26) at -300, so Map is expected at 300.
        PlayerPrefs.SetInt("CurrentPlayingChapter1", 29);
        OpenMap(1);

        Assert.Equal(new[] { "passed 3", "passed 1", "current 0", "locked 0" }, Enumerable.Range(0, 4).Select(i => Shown(Level(i))));
        Assert.Equal("locked 0 chest", Shown(Level(7)));
        Assert.Equal("locked 0", Shown(Level(24)));
        Assert.True(mapRoot.transform.Find("ChapterTitle/Chapter2").gameObject.activeSelf);
        Assert.True(mapRoot.transform.Find("BigTitle/Chapter2").gameObject.activeSelf);
        // For chapter 1 the chapter scroll is expected at 2/3 to four places, which fits 1 −
        // chapter / 3 across four chapters.
        Assert.Equal(2f / 3f, mapRoot.GetComponentInChildren<CenteringUITool>().GetComponent<ScrollRect>().verticalNormalizedPosition, 4);
        Assert.Equal(300f, levelScroll.Map.anchoredPosition.y);

        // Level 50 is button 24 at -2400, so Map moves to 2400. Chapter 2 has no saved level here
        // and stays at 0.
        PlayerPrefs.SetInt("CurrentPlayingChapter1", 50);
        OpenMap(1);
        Assert.Equal(2400f, levelScroll.Map.anchoredPosition.y);
        OpenMap(2);
        Assert.Equal(0f, levelScroll.Map.anchoredPosition.y);

        MapScroll pages = mapRoot.GetComponentInChildren<MapScroll>();
        // A drag released at 0.4 is nearest the 1/3 stop, and after two seconds the page scroll
        // rests there to three places.
        pages.OnBeginDrag(null);
        pages.GetComponent<ScrollRect>().verticalNormalizedPosition = 0.4f;
        pages.OnEndDrag(null);
        EngineHost.Run(2f);
        Assert.Equal(0.3333f, pages.GetComponent<ScrollRect>().verticalNormalizedPosition, 3);
    }

    [Fact]
    public void TheOlderMapMarksItsIconsFromTheCurrentLevelAndOnlyAnOpenOneOpensThePanel()
    {
        // The current level is 2, so icons with levelID 0 and 1 are expected completed, 2 active
        // and 3 locked.
        GameContext context = StandMap("0" + "7" + "0", 2);
        SpineLevelIcon[] icons = Enumerable.Range(0, 4).Select(i => Stage.Stand<SpineLevelIcon>("Icon" + i, s =>
        {
            s.gameObject.AddComponent<SkeletonGraphic>();
            s.levelID = i;
            s.lockedAnimName = "locked";
            s.activedAnimName = "active";
            s.completedAnimName = "completed";
        }, canvas.transform)).ToArray();
        Stage.Stand<levelController>("LevelController", c => c.levelEntrances = icons, canvas.transform);
        LevelIcon paper = Stage.Stand<LevelIcon>("LevelIcon", l =>
        {
            l.levelID = 1;
            l.paperHighlight = new Sprite();
        }, canvas.transform);
        EngineHost.Step();
        GameObject panel = GameDataCache.Instance.skillPanel;

        // Reads the name of each icon's current animation on track 0 through its private name
        // field.
        Assert.Equal(new[] { "completed", "completed", "active", "locked" }, icons.Select(i => Get<string>(i.spineAnimationState.GetCurrent(0).animation, "name")));
        // The locked icon leaves the panel closed; the active icon opens it and makes its level
        // the chosen one.
        icons[3].OnClick();
        Assert.False(panel.activeSelf);
        icons[2].OnClick();
        Assert.True(panel.activeSelf);
        Assert.Equal(2, context.GetUserProfiles().curGameLevelIndex);

        // The panel is closed here so that the paper icon's click must open it again. That click
        // chooses level 1 and swaps the paper to its highlight sprite.
        panel.SetActive(false);
        paper.OnClick();
        Assert.True(panel.activeSelf);
        Assert.Equal(1, context.GetUserProfiles().curGameLevelIndex);
        Assert.Same(paper.paperHighlight, paper.paper.sprite);
        Assert.Empty(Exceptions);
    }
}
