// Achievements: the list shows each one's next step and progress, claimable ones first; a claim pays,
// advances and saves; an unfinished one can't be claimed. Beneath: the order of steps and claims.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
    /// <summary>
    /// Turns a row into "step:progress" plus a word for each visible button, such as "1:5/5 get"
    /// for step 1, five of five, claimable.
    /// </summary>
    static string Progress(AchieveItem row)
    {
        return row.currentLevel.text + ":" + row.Scale.text + (row.btGet.activeSelf ? " get" : "") + (row.btNotGet.activeSelf ? " notyet" : "") + (row.btFinish.activeSelf ? " done" : "");
    }

    [Fact]
    public void TheListShowsClaimableStepsFirstAndAClaimPaysAdvancesAndSaves()
    {
        // Before the menu opens: twelve levels cleared, a combo of 60 and 30 kills, so some rows
        // can be claimed and others cannot.
        MainMenu menu = MainMenu.OpenWithAchievements(() =>
        {
            GameContext c = Boot();
            for (int level = 1; level <= 12; level++)
            {
                c.OnLevelCompleted(level);
            }
            c.OnComboFinished(60);
            c.GetAchieveProfiles().killMonsters = 30;
            return c;
        });
        GameContext context = GameContext.Instance;
        // The red point marks the achievement button while a claimable step exists; it is checked
        // again at the end, once nothing is left to claim.
        Assert.NotNull(menu.Bottom.achievement.button.GetComponentInChildren<RedPointCtr>());

        menu.Bottom.achievement.button.onClick.Invoke();
        // One frame lets the opened list build its rows before they are read.
        EngineHost.Step();
        AchieveItem levels = menu.Row(AchievementEnum.FinishLevel);
        Assert.Equal("1:5/5 get", Progress(levels));
        Assert.Equal("1:30/50 notyet", Progress(menu.Row(AchievementEnum.killEnemy)));
        Assert.Equal("200", levels.texCoin.text);
        // Children 1 to 7 of the list are read as its rows in display order.
        string[] order = Enumerable.Range(1, 7).Select(i => menu.Achievements.transform.GetChild(i).name).ToArray();
        // Both claimable rows must come first, but their order between themselves is not fixed, so
        // the two names are sorted before comparing.
        Assert.Equal(new[] { "Combo", "FinishLevel" }, order.Take(2).OrderBy(n => n).ToArray());
        Assert.Equal("killEnemy", order[2]);

        levels.GetRewardBtn.onClick.Invoke();
        Assert.Equal(200, context.GetUserProfiles().Gold);
        // The saved step counts claims from 0: after the first claim it is 0, and in the next test
        // six claims leave 5.
        Assert.Equal(0, PlayerPrefsExtend.GetValue<AchievementProfiles>(GameContext.ACHIEV_PROFILE).CompletedLevel);
        Assert.Equal(200, PlayerPrefsExtend.GetValue<UserProfiles>(GameContext.USER_PROFILE).gold);
        Assert.True(menu.AwardDisplay.transform.GetChild(0).gameObject.activeSelf);
        menu.TapAwards();
        // Half a second of frames lets the row refresh to its next step after the award display is
        // tapped away.
        EngineHost.Run(0.5f);
        // Twelve levels reach the second target of 10, so progress shows 10/10 and the row stays
        // claimable.
        Assert.Equal("2:10/10 get", Progress(levels));
        Assert.Equal(1, levels.framePos.childCount); // one portrait after the refresh

        levels.GetRewardBtn.onClick.Invoke();
        menu.TapAwards();
        EngineHost.Run(0.5f);
        // The second step paid 300 gold on top of the first 200, and 5 diamonds.
        Assert.Equal(500, context.GetUserProfiles().Gold);
        Assert.Equal(5, context.GetUserProfiles().Diamond);
        // The third target is 20 and only 12 levels are done, so the row switches to not-yet and
        // its state to OnGoing.
        Assert.Equal("3:12/20 notyet", Progress(levels));
        Assert.Equal(AchieveState.OnGoing, levels.m_State);
        // Tapping the not-yet button only shows a tip; the unchanged gold after it proves nothing
        // was paid.
        levels.btNotGet.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.Contains(menu.Canvas.GetComponentsInChildren<TipInGame>(), t => t.content.text == "[en] tip 9");
        Assert.Equal(500, context.GetUserProfiles().Gold);

        menu.Row(AchievementEnum.Combo).GetRewardBtn.onClick.Invoke();
        menu.TapAwards();
        EngineHost.Run(0.5f);
        // With killEnemy still at 30/50, claiming Combo leaves nothing to claim, so the red point
        // goes away.
        Assert.Null(menu.Bottom.achievement.button.GetComponentInChildren<RedPointCtr>());
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void StepsAreClaimedInOrderOnlyWhenReachedAndTheLastEndsTheList()
    {
        GameContext context = Boot();
        AchievementMgr tables = context.achievementMgr;
        // The item is looked up again on every use, so each read sees the state after the latest
        // claim.
        Func<AchieveListItem> kills = () => tables.GetAchieveListContents().Find(a => a.achieveType == AchievementEnum.killEnemy);
        // 49 is one short of the first kill target of 50, so the step is not yet complete.
        context.GetAchieveProfiles().killMonsters = 49;
        Assert.False(kills().isComplete);
        context.GetAchieveProfiles().killMonsters = 6000;
        // The reward object is changed in place, so the stones the user receives come from these
        // three values.
        AchievementReward stones = kills().reward; // the first step also pays stones
        stones.hpStone = 1;
        stones.dmgStone = 2;
        stones.effectStone = 3;
        for (int step = 0; step < 6; step++)
        {
            AchieveListItem next = kills();
            Assert.Equal(step, next.level);
            Assert.True(next.isComplete);
            next.OnCompleteCurrentAchieve();
        }
        AchieveListItem done = kills();
        Assert.True(done.isAllComplete);
        Assert.False(done.isComplete);
        Assert.Null(done.reward);
        // Six steps pay 5200 gold in all: 200, 400, 600, 800, 1200 and 2000.
        Assert.Equal(200 + 400 + 600 + 800 + 1200 + 2000, context.GetUserProfiles().Gold);
        // Only four of the six steps pay diamonds, 65 in total.
        Assert.Equal(5 + 10 + 20 + 30, context.GetUserProfiles().Diamond);
        UserProfiles user = context.GetUserProfiles();
        Assert.Equal(new[] { 1, 2, 3 }, new[] { user.hpStone, user.dmgStone, user.effectStone });
        Assert.Equal(5, PlayerPrefsExtend.GetValue<AchievementProfiles>(GameContext.ACHIEV_PROFILE).CompletedkillMonsters);
    }

    [Fact]
    public void TheOverloadRowBecomesTheSpellRowOnceClaimedAndStaysSo()
    {
        MainMenu menu = MainMenu.OpenWithAchievements(() =>
        {
            GameContext c = Boot();
            // A level index of 8 meets the first UnlockGZ target of 3, so that row opens
            // claimable.
            c.GetUserProfiles().curLevelIndex = 8;
            return c;
        });
        menu.Bottom.achievement.button.onClick.Invoke();
        EngineHost.Step();
        AchieveItem unlock = menu.Row(AchievementEnum.UnlockGZ);
        Assert.Equal("1:3/3 get", Progress(unlock));
        Assert.True(unlock.GetComponentInChildren<AchievementTextSelector>().obj1.activeSelf);

        unlock.GetRewardBtn.onClick.Invoke();
        menu.TapAwards();
        EngineHost.Run(0.5f);
        // Claiming the overload step turns the same row into the spell achievement, whose text is
        // picked by the selector's second object.
        Assert.Equal(AchievementEnum.UnlockSpell, unlock.m_type);
        Assert.Equal("2:6/6 get", Progress(unlock));
        Assert.True(unlock.GetComponentInChildren<AchievementTextSelector>().obj2.activeSelf);

        unlock.GetRewardBtn.onClick.Invoke();
        menu.TapAwards();
        EngineHost.Run(0.5f);
        Assert.Equal(AchieveState.Finish, unlock.m_State);
        Assert.True(unlock.btFinish.activeSelf && !unlock.awards.activeSelf);
        // The two claims here paid 800 gold in all.
        Assert.Equal(800, GameContext.Instance.GetUserProfiles().Gold);

        // Restart rebuilds the game from the saved preferences, so the row must come back as the
        // finished spell row, not as the overload row.
        menu = MainMenu.OpenWithAchievements(Restart);
        Assert.Equal(AchievementEnum.UnlockSpell, menu.Row(AchievementEnum.UnlockGZ).m_type);
        Assert.Equal(AchieveState.Finish, menu.Row(AchievementEnum.UnlockGZ).m_State);
        Assert.Empty(Exceptions);
    }
}
