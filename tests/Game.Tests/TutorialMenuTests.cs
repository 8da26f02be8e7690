// The tutorial's menu stages: 1 (to level 1), 3 (the newbie gift), 4 (upgrading the ball), 6 and 8
// (a new skill unlocked on the map), each from its start to the next stage's.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialMenuTests : GameTest
{
    [Fact]
    public void StageOneLeadsFromTheChapterToLevelOnesFight()
    {
        MainMenu m = TutorialStage.OpenMenu(Boot, 1);
        TutorialManager t = TutorialStage.Manager;
        Button chapter = m.Chapter.ChapterEnterMapBtn;
        Assert.True(TutorialStage.Typed("[en] tutorial 4"));
        Assert.True(t.FullScreenTranslucentBlack.activeSelf);
        Assert.Equal("TutorialFirstButtonPos", chapter.transform.parent.name);
        Assert.Equal(1, t.ArrowTipsPos.transform.childCount);
        TutorialStage.Tap(chapter);
        Assert.False(m.Chapter.ChooseLevelMap.activeSelf);
        EngineHost.Run(0.5f);
        TutorialStage.Tap(TutorialStage.Black);
        Assert.True(TutorialStage.Typed("[en] tutorial 5"));
        EngineHost.Run(0.3f);
        Assert.True(Thumb(t, chapter));
        TutorialStage.Tap(chapter);
        Assert.True(m.Chapter.ChooseLevelMap.activeSelf);
        Assert.NotEqual("TutorialFirstButtonPos", chapter.transform.parent.name);
        EngineHost.Run(0.5f);
        // From the map the thumb leads to level 1's button and then to the fight button in the
        // pre-battle window.
        Button level1 = t.Chapter1Level1Button().GetComponent<Button>();
        Assert.True(Thumb(t, level1));
        TutorialStage.Tap(level1);
        Assert.True(m.PreBattle.gameObject.activeSelf);
        EngineHost.Run(0.5f);
        Assert.True(Thumb(t, t.fightBtn.GetComponent<Button>()));
        TutorialStage.Tap(level1); // a second tap on the level or the map moves the tutorial no further
        TutorialStage.Tap(chapter);
        Assert.True(Thumb(t, t.fightBtn.GetComponent<Button>()));
        // Only the fight tap moves stage 1 to 2. It also switches to TutorialClass3 and drops the
        // overlay before scene 4 loads.
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
        TutorialStage.Tap(t.fightBtn.GetComponent<Button>());
        Assert.Equal(2, PlayerPrefs.GetInt("Tutorial"));
        Assert.Equal("TutorialClass3", t.TutorialClass.GetType().Name);
        Assert.False(t.FullScreenTranslucentBlack.activeSelf);
        Assert.True(RunUntilScene(4, 2f));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void StageThreeOnTheMapGivesTheNewbieGiftWhoseTapStartsStageFour()
    {
        // With enterGame set, the menu is expected to open on the level map, where stage 3 begins.
        MainMenu m = TutorialStage.OpenMenu(Boot, 3, c => GameContext.enterGame = true);
        TutorialManager t = TutorialStage.Manager;
        UserProfiles p = GameContext.Instance.GetUserProfiles();
        int gold = p.Gold, stones = p.dmgStone;
        Assert.True(m.Chapter.ChooseLevelMap.activeSelf);
        Assert.True(TutorialStage.Typed("[en] tutorial 8"));
        TutorialStage.Tap(TutorialStage.Black);
        Assert.True(TutorialStage.Typed("[en] tutorial 9"));
        TutorialStage.Tap(TutorialStage.Black);
        Assert.Equal(gold, p.Gold);
        EngineHost.Run(1f);
        TutorialStage.Tap(TutorialStage.Black);
        Assert.False(t.FullScreenTranslucentBlack.activeSelf);
        Assert.True(m.Rewards.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(gold + 500, p.Gold);
        Assert.Equal(stones + 10, p.dmgStone);
        Assert.Equal(4, PlayerPrefs.GetInt("Tutorial"));
        Assert.False(t.GoUpgrade.gameObject.activeSelf);
        EngineHost.Run(1f);
        TutorialStage.Tap(m.Rewards.transform.Find("Panel/ScreenBtn").GetComponent<Button>());
        EngineHost.Run(0.5f);
        Assert.False(m.Rewards.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(TutorialStage.Typed("[en] tutorial 10"));
        Assert.True(t.GoUpgrade.gameObject.activeSelf);
        Assert.Equal((gold + 500).ToString(), m.Top.coin.CoinNum.text);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void StageFourTakesThePlayerToTheHeroesAndUpgradesTheBallThenStartsStageFive()
    {
        // Stage 4 starts with the gift already added, as stage 3 leaves the profile.
        MainMenu m = TutorialStage.OpenMenu(Boot, 4, c =>
        {
            c.GetUserProfiles().Gold += 500;
            c.GetUserProfiles().dmgStone += 10;
        });
        TutorialManager t = TutorialStage.Manager;
        Assert.True(TutorialStage.Typed("[en] tutorial 10"));
        Assert.True(Thumb(t, t.GoUpgrade));
        TutorialStage.Tap(t.GoUpgrade);
        Assert.True(m.Characters.CharacterPanel.activeSelf);
        Assert.StartsWith("windowMask_SkillUpgradeBar", t.windowMaskPos.transform.GetChild(0).name);
        Assert.True(TutorialStage.Typed("[en] tutorial 11"));
        EngineHost.Run(0.5f);
        TutorialStage.Tap(TutorialStage.Black);
        Assert.NotEqual("[en] tutorial 12", TutorialStage.Tip.text); // the tap that starts the line does not finish it
        TutorialStage.Tap();
        Assert.Equal("[en] tutorial 12", TutorialStage.Tip.text);
        EngineHost.Run(0.5f);
        Button card = m.Cards[0].levelUpButton;
        Assert.Equal("TutorialFirstButtonPos", card.transform.parent.name);
        int level = GameContext.Instance.GetUserProfiles().bulletLevel_aoshu;
        TutorialStage.Tap(card);
        Assert.Equal(level + 1, GameContext.Instance.GetUserProfiles().bulletLevel_aoshu);
        EngineHost.Run(1.1f);
        Assert.Equal("ButtonHolder", card.transform.parent.name);
        Assert.Equal(5, PlayerPrefs.GetInt("Tutorial"));
        Assert.True(TutorialStage.Typed("[en] tutorial 13"));
        Assert.Empty(Exceptions);
    }

    [Theory]
    [InlineData(6, "UnlockMagicBall", "MagicBallUsingTTR")]
    [InlineData(8, "UnlockSpell", "SpellSkillUseTTR")]
    public void UnlockStageWaitsForItsLevelPassedAndTheMapThenShowsTheSkillAndStartsTheNextStage(int stage, string skill, string next)
    {
        // Both unlock stages start with level 3 as current, and the map must open without the
        // unlock window. After going back, curLevelIndex 7 and Level10 marked Passed are set, and
        // still nothing shows until the map button is pressed again.
        MainMenu m = TutorialStage.OpenMenu(Boot, stage, c => c.GetUserProfiles().curLevelIndex = 3);
        TutorialManager t = TutorialStage.Manager;
        GameObject shown = m.Rewards.transform.GetChild(0).gameObject;
        TutorialStage.Tap(m.Chapter.ChapterEnterMapBtn);
        EngineHost.Run(0.5f);
        Assert.False(shown.activeSelf);
        TutorialStage.Tap(m.Chapter.backToMainUI_btn);
        GameContext.Instance.GetUserProfiles().curLevelIndex = 7;
        PlayerPrefs.SetString("Level10", "Passed");
        EngineHost.Run(0.5f);
        Assert.False(shown.activeSelf);
        Assert.Equal(stage, PlayerPrefs.GetInt("Tutorial"));
        TutorialStage.Tap(m.Chapter.ChapterEnterMapBtn);
        // That press shows the unlock window with the skill's prefab clone as its second child and
        // the fourth title active. It moves the stage on by one and switches to the next class,
        // and the window's screen button closes it.
        Assert.True(shown.activeSelf);
        Assert.Equal(skill + "(Clone)", shown.transform.GetChild(1).name);
        Assert.True(m.Rewards.AllTitleParent.GetChild(3).gameObject.activeSelf);
        Assert.Equal(stage + 1, PlayerPrefs.GetInt("Tutorial"));
        Assert.Equal(next, t.TutorialClass.GetType().Name);
        TutorialStage.Tap(shown.transform.Find("ScreenBtn").GetComponent<Button>());
        Assert.False(shown.activeSelf);
        Assert.Empty(Exceptions);
    }

    /// <summary>The thumb shows on the button.</summary>
    static bool Thumb(TutorialManager t, Button button)
    {
        return t.animaThumbSpine.transform.GetChild(0).gameObject.activeSelf && t.animaThumbSpine.transform.position == button.transform.position;
    }
}
