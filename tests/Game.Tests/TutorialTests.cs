// The tutorial's core: its first battle (stage 0, from the story) and level 1 (stage 2), and the rules
// beneath them: the stored stage picks the manager's class, isFullUnlock ends it, a battle stage waits
// for the battle, the dialogue is typed and a tap shows it whole, and it is the current language's.
using Spine.Unity;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    [Fact]
    public void FirstBattleFromTheStoryShowsEnemiesDefenceAndCombosThenTeachesTheShotAndItsWinStartsStageOne()
    {
        TutorialStage.Start(0);
        GameContext c = Boot();
        c.GetUserProfiles().mobTipsRecord1 = -1;
        c.levelDatas[0].preSpawnMobs = new string[0];
        c.levelDatas[0].mobDeploy = new[] { "1,0,0,0,0,1" };
        c.levelDatas[0].needKill = 2;
        Assert.True(RunUntilScene((int)SceneBuildIndex.Plot));
        SkeletonGraphic plot = Stage.Make<SkeletonGraphic>("Plot");
        plot.gameObject.AddComponent<OpeningComicMgr>().BGEffect = plot.gameObject.AddComponent<AudioSource>();
        plot.AnimationState.SetAnimation(0, "plot", false);
        EngineHost.Run(3f);
        EngineHost.PressMouseButton(0);
        Assert.True(RunUntilScene(3, 1f));
        EngineHost.ReleaseMouseButton(0);
        Battle b = Battle.Last;
        TutorialManager t = TutorialStage.Manager;
        Assert.IsType<TutorialClass1>(t.TutorialClass);

        string[] cuts = { "windowMask_2Enemies", "windowMask_DefenceBar", "windowMask_ComboRewardBar" };
        for (int i = 0; i < cuts.Length; i++)
        {
            Assert.True(TutorialStage.Typed("[en] tutorial " + i));
            Assert.True(t.FullScreenTranslucentBlack.activeSelf);
            Assert.StartsWith(cuts[i], t.windowMaskPos.transform.GetChild(0).name);
            Assert.Equal(1, t.ArrowTipsPos.transform.childCount);
            b.Shoot(Battle.HeroPos + Vector3.up * 5f);
            Assert.Empty(b.Balls());
            TutorialStage.Tap(TutorialStage.Black);
        }
        Assert.True(TutorialStage.Typed("[en] tutorial 3"));
        EngineHost.Run(1.5f);
        Assert.True(t.FingerSliding.activeSelf && t.shootTrackTutorial.activeSelf);
        b.Shoot(Battle.HeroPos + Vector3.up * 5f);
        Assert.False(t.FullScreenTranslucentBlack.activeSelf);
        EngineHost.Run(1f);
        foreach (BaseUnit mob in b.Mobs())
        {
            Battle.Hit(b.Balls()[0], mob);
        }
        EngineHost.Run(3f);
        Assert.True(b.Manager.currentLevelResult.IsWin);
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial1"));
        Assert.IsType<TutorialClass2_MainScene>(t.TutorialClass);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void LevelOneShowsTheBouncePathThenLetsTheShotWhichIsStoredAndItsWinStartsStageThree()
    {
        TutorialStage.Start(2);
        Battle b = Battle.Open(Boot, 1, c =>
        {
            c.levelDatas[1].preSpawnMobs = new string[0];
            c.levelDatas[1].mobDeploy = new[] { "0,0,1,0,0,0" };
            c.levelDatas[1].needKill = 1;
        });
        TutorialManager t = TutorialStage.Manager;
        Assert.Equal("TutorialClass3", t.TutorialClass.GetType().Name);
        Assert.True(TutorialStage.Typed("[en] tutorial 7"));
        Assert.StartsWith("windowMask_BounceUseEnemies", t.windowMaskPos.transform.GetChild(0).name);
        b.Shoot(Battle.HeroPos + Vector3.up * 5f);
        Assert.Empty(b.Balls());
        TutorialStage.Tap(TutorialStage.Black);
        EngineHost.Run(0.5f);
        Assert.True(t.BounceTrack.activeSelf);
        Assert.False(t.GuideTips.gameObject.activeSelf);
        EngineHost.Run(1f);
        Assert.False(t.FullScreenTranslucentBlack.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("TutorialClass3"));
        b.Shoot(Battle.HeroPos + Vector3.up * 5f);
        Assert.False(t.BounceTrack.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialClass3"));
        EngineHost.Run(1f);
        Battle.Hit(b.Balls()[0], b.Mobs()[0]);
        EngineHost.Run(3f);
        Assert.Equal(3, PlayerPrefs.GetInt("Tutorial"));
        Assert.Equal(-1, PlayerPrefs.GetInt("TutorialClass3"));
        Assert.Equal("TutorialClass4_MainScene", t.TutorialClass.GetType().Name);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TheStoredStagePicksTheClassTheManagerIsKeptAcrossScenesAndFullUnlockEndsTheTutorial()
    {
        GameContext c = Boot();
        int[] stages = { 0, 1, 2, 3, 4, 5, -5, 6, 7, 8, 9, 100 };
        string[] classes = { "TutorialClass1", "TutorialClass2_MainScene", "TutorialClass3", "TutorialClass4_MainScene",
            "TutorialClass5_UpgradeMagicBall", "TutorialClass6_BattleLevel2", "Transfer2NextClass", "UnlockNewSkillTutorial_MainScene",
            "MagicBallUsingTTR", "UnlockSpellSkill_MainScene", "SpellSkillUseTTR", "EndTutorial" };
        for (int i = 0; i < stages.Length; i++)
        {
            PlayerPrefs.SetInt("Tutorial", stages[i]);
            TutorialManager.Instance = null;
            Assert.Equal(classes[i], TutorialStage.Stand().TutorialClass.GetType().Name);
        }
        TutorialManager kept = TutorialManager.Instance;
        TutorialManager next = TutorialStage.Stand();
        Assert.True(RunUntilScene((int)SceneBuildIndex.Plot));
        Assert.True(next == null);
        Assert.True(kept != null);
        Assert.Same(kept, TutorialManager.Instance);

        c.isFullUnlock = true;
        PlayerPrefs.SetInt("Tutorial", 2);
        TutorialManager.Instance = null;
        Assert.Equal("EndTutorial", TutorialStage.Stand().TutorialClass.GetType().Name);
        Assert.Equal(100, PlayerPrefs.GetInt("Tutorial"));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void ABattleStageWaitsInTheMenu()
    {
        TutorialStage.Start(2);
        MainMenu.Open(Boot);
        EngineHost.Run(3f);
        TutorialManager t = TutorialStage.Manager;
        Assert.False(t.FullScreenTranslucentBlack.activeSelf);
        Assert.False(t.GuideTips.gameObject.activeSelf);
        Assert.Equal("", TutorialStage.Tip.text);
        Assert.Equal(2, PlayerPrefs.GetInt("Tutorial"));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void DialogueIsTypedOverTimeATapShowsItWholeAndItsEndIsToldOnce()
    {
        Boot();
        TutorialManager t = TutorialStage.Stand();
        t.GuideTips.gameObject.SetActive(true);
        int told = 0;
        UIActions.PrintingFinished = () => told++;
        t.AddContentsToDialogue("Shoot the two monsters", "Then the next");
        t.ShowGuideDialogueContent();
        EngineHost.Run(0.3f);
        string part = TutorialStage.Tip.text;
        Assert.True(part.Length > 0 && part.Length < 10 && "Shoot the two monsters".StartsWith(part));
        Assert.Equal(0, told);
        TutorialStage.Tap();
        Assert.Equal("Shoot the two monsters", TutorialStage.Tip.text);
        Assert.Equal(1, told);
        Assert.Null(UIActions.PrintingFinished);

        t.PrintNextDialogueContent();
        UIActions.PrintingFinished = () => told++;
        Assert.True(TutorialStage.Typed("Then the next"));
        Assert.Equal(2, told);
        UIActions.PrintingFinished = () => told++;
        EngineHost.Step();
        Assert.Equal(3, told);

        t.AddContentsToDialogue("Left over");
        t.ReloadTutorialLanguage();
        t.ShowGuideDialogueContent();
        EngineHost.Run(1f);
        Assert.Equal("Then the next", TutorialStage.Tip.text);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void DialogueIsTheCurrentLanguagesFrenchAtThreeGermanAtFourAndFollowsASwitch()
    {
        MainMenu menu = MainMenu.Open(Boot).StandSettings().StandLanguages();
        TutorialManager t = TutorialManager.Instance;
        EngineHost.Step();
        Assert.Equal("[en] tutorial 0", t.dialogueContent[0]);
        menu.Side.Setting.onClick.Invoke();
        menu.Settings.languageDisplay.onClick.Invoke();
        menu.Settings.otherObjs.buttonFa.onClick.Invoke();
        EngineHost.Run(0.1f);
        Assert.Equal(3, LanguageIDRecord.LanguageID);
        Assert.Equal("[fr] tutorial 0", t.dialogueContent[0]);
        menu.Settings.otherObjs.buttonDe.onClick.Invoke();
        EngineHost.Run(0.1f);
        Assert.Equal("[de] tutorial 0", t.dialogueContent[0]);
        Assert.Empty(Exceptions);
    }
}
