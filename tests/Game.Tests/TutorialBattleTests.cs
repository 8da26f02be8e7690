// The tutorial's later stages: 5 (to level 2), 7 (the super ball at level 4), 9 (the spell at
// level 7), and the end of the tutorial.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialBattleTests : GameTest
{
    [Fact]
    public void LevelTwoStageLeadsFromTheHeroesToLevelTwosFight()
    {
        // Level 1 won: level 2 is open.
        MainMenu m = TutorialStage.OpenMenu(Boot, 5, c => c.GetUserProfiles().encodedLevelResult = "000" + new string('9', 99));
        TutorialManager t = TutorialStage.Manager;
        Assert.True(m.Characters.CharacterPanel.activeSelf);
        Assert.True(TutorialStage.Typed("[en] tutorial 13"));
        Button battle = m.Bottom.chooseLevel.button;
        Assert.True(Thumb(t, battle));
        TutorialStage.Tap(battle);
        Assert.True(m.Chapter.ChapterOverview.activeSelf);
        Assert.True(Thumb(t, m.Chapter.ChapterEnterMapBtn));
        TutorialStage.Tap(m.Chapter.ChapterEnterMapBtn);
        // The half-second runs let the map and then the pre-battle window settle before the thumb
        // is checked on the next button.
        EngineHost.Run(0.5f);
        Button level2 = t.Chapter1Level2Button().GetComponent<Button>();
        Assert.True(Thumb(t, level2));
        TutorialStage.Tap(level2);
        Assert.True(m.PreBattle.gameObject.activeSelf);
        EngineHost.Run(0.5f);
        Button fight = t.fightBtn.GetComponent<Button>();
        Assert.True(Thumb(t, fight));
        // The stage stays 5 until the fight tap. That tap stores 6, switches to the unlock-skill
        // class and hides the black overlay, and scene 4 then loads with level 2 as the current
        // game level.
        Assert.Equal(5, PlayerPrefs.GetInt("Tutorial"));
        TutorialStage.Tap(fight);
        Assert.Equal(6, PlayerPrefs.GetInt("Tutorial"));
        Assert.Equal("UnlockNewSkillTutorial_MainScene", t.TutorialClass.GetType().Name);
        Assert.False(t.FullScreenTranslucentBlack.activeInHierarchy);
        Assert.True(RunUntilScene(4, 2f));
        Assert.Equal(2, GameContext.Instance.GetUserProfiles().curGameLevelIndex);
        Assert.Empty(Exceptions);
    }

    /// <summary>
    /// True when the thumb's first child is active and the thumb stands at the button's world
    /// position; Unity's Vector3 equality compares approximately.
    /// </summary>
    static bool Thumb(TutorialManager t, Button button)
    {
        return t.animaThumbSpine.transform.GetChild(0).gameObject.activeSelf && t.animaThumbSpine.transform.position == button.transform.position;
    }

    [Fact]
    public void SuperBallStageTeachesTheButtonThenTheShotAndHandsOnToTheSpell()
    {
        Battle b = TutorialStage.OpenBattle(Boot, 7, 4);
        TutorialManager t = TutorialStage.Manager;
        Assert.True(TutorialStage.Typed("[en] tutorial 14"));
        Assert.True(t.FullScreenTranslucentBlack.activeSelf);
        EngineHost.Run(3f);
        // A shot while the overlay waits fires no ball, so play is held until the tap.
        b.Shoot(Battle.HeroPos + Vector3.up * 5f);
        Assert.Empty(b.Balls());
        TutorialStage.Tap(TutorialStage.Black);
        Assert.True(TutorialStage.Typed("[en] tutorial 15"));
        EngineHost.Run(1f);
        // The super ball count is read before the magic ball button is tapped. Once the sliding
        // finger shows, one shot spends one ball and moves the stage to 8 with the spell class.
        int balls = GameContext.Instance.GetUserProfiles().guoZaiAmount;
        TutorialStage.TapAt(TutorialStage.MagicBallAt);
        EngineHost.Run(2.5f);
        Assert.True(t.FingerSliding.activeSelf);
        b.Shoot(Battle.HeroPos + new Vector3(1f, 5f, 0f));
        Assert.Equal(balls - 1, GameContext.Instance.GetUserProfiles().guoZaiAmount);
        Assert.Equal(8, PlayerPrefs.GetInt("Tutorial"));
        Assert.Equal("UnlockSpellSkill_MainScene", t.TutorialClass.GetType().Name);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void SpellStageTeachesTheSpellButtonAndEndsTheTutorial()
    {
        // The scene holds no monster of kind 3: the level's stand as kind 1.
        Battle b = TutorialStage.OpenBattle(Boot, 9, 7, c => c.levelDatas[7].preSpawnMobs = System.Array.ConvertAll(c.levelDatas[7].preSpawnMobs, r => r.Replace('3', '1')));
        TutorialManager t = TutorialStage.Manager;
        Assert.True(TutorialStage.Typed("[en] tutorial 21"));
        EngineHost.Run(1f);
        TutorialStage.TapAt(TutorialStage.SpellAt);
        TutorialStage.Tap(TutorialStage.Black);
        TutorialStage.Tap();
        Assert.Equal("[en] tutorial 22", TutorialStage.Tip.text);
        EngineHost.Run(1f);
        // The spell animation shows a second later. Three seconds on, the stage is 9, and one more
        // tap on the spell button ends the tutorial at 100 with the battle in skill mode.
        Assert.True(t.GetComponentInChildren<SpellAnimation>().parent.activeSelf);
        EngineHost.Run(3f);
        Assert.Equal(9, PlayerPrefs.GetInt("Tutorial"));
        TutorialStage.TapAt(TutorialStage.SpellAt);
        Assert.Equal(100, PlayerPrefs.GetInt("Tutorial"));
        Assert.Equal("EndTutorial", t.TutorialClass.GetType().Name);
        Assert.IsType<SkillMode>(b.Manager.CurMode);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void AfterTheEndTheMenuAndTheUnlockLevelsPlayUntaught()
    {
        // At stage 100 the end class runs. A second later the overview shows with no guide tips,
        // and Escape held for one frame leads from the level map back to the overview.
        MainMenu m = TutorialStage.OpenMenu(Boot, 100);
        Assert.Equal("EndTutorial", TutorialStage.Manager.TutorialClass.GetType().Name);
        EngineHost.Run(1f);
        Assert.True(m.Chapter.ChapterOverview.activeSelf);
        Assert.False(TutorialStage.Manager.GuideTips.gameObject.activeInHierarchy);
        TutorialStage.Tap(m.Chapter.ChapterEnterMapBtn);
        Assert.True(m.Chapter.ChooseLevelMap.activeSelf);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        EngineHost.ReleaseKey(KeyCode.Escape);
        EngineHost.Run(0.5f);
        Assert.True(m.Chapter.ChapterOverview.activeSelf);

        // Restarting into level 4 with the stored stage shows no overlay, and a shot fires balls
        // at once, unlike at stage 7.
        Battle b = TutorialStage.OpenBattle(Restart, PlayerPrefs.GetInt("Tutorial"), 4);
        b.Begin();
        Assert.False(TutorialStage.Manager.FullScreenTranslucentBlack.activeInHierarchy);
        b.Shoot(Battle.HeroPos + Vector3.up * 5f);
        Assert.NotEmpty(b.Balls());
        Assert.Empty(Exceptions);
    }
}
