// The hero's spell and the super ball: arming, the spell's area and hits, the energy that kills
// drop into the super button, the super balls, and the rules beneath them: the buttons' locks and
// refusals, a release outside the play area, the energy a super ball needs and the cap of three,
// the reach of a super hit.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpellTests : GameTest
{
    /// <summary>
    /// Shoot takes this as the aim: straight up the y axis.
    /// </summary>
    static readonly Vector3 Up = new Vector3(0f, 2f, 0f);

    /// <summary>
    /// Front is the monster with the lowest y position.
    /// </summary>
    static BaseUnit Front(Battle battle)
    {
        return battle.Mobs().OrderBy(m => m.transform.position.y).First();
    }

    /// <summary>Every ball of the launch comes back, and the monsters take their turn.</summary>
    static void Back(Battle battle, List<Bullet> balls)
    {
        foreach (Bullet ball in balls)
        {
            battle.Return(ball);
        }
        // Running one second after the returns lets the monsters' turn complete before the next
        // assert.
        EngineHost.Run(1f);
    }

    static List<Bullet> SuperBalls(Battle battle)
    {
        // Inactive entries are left out, so the count is the super balls actually launched.
        return battle.Bullets.curSkill.superBullets.FindAll(b => b.gameObject.activeSelf);
    }

    [Fact]
    public void TheSpellButtonArmsTheHerosSpellWhichHitsTheMonstersInItsAreaAndEndsTheTurn()
    {
        // Level index 7 leaves the spell unlocked; index 3 in a later test keeps both buttons
        // locked.
        Battle battle = Battle.Open(Boot, 1, c => c.GetUserProfiles().curLevelIndex = 7);
        battle.Begin();
        SkillButtonPointerDownTrigger button = battle.Hero.skillBtn;
        // The first press arms the spell and the second disarms it back to normal mode. The third
        // press at 420 arms it again for the cast.
        button.OnPointerDown(null);
        Assert.IsType<SkillMode>(battle.Manager.CurMode);
        Assert.Equal("arcane", SkillMgr.instance.curSkillScript.skillName);
        button.OnPointerDown(null);
        Assert.IsType<NormalMode>(battle.Manager.CurMode);
        button.OnPointerDown(null);

        BaseUnit target = Front(battle);
        target.currenthp = 100;
        // Monsters more than 1.5 units from the target should stay outside the area; their hp must
        // remain 4.
        BaseUnit[] others = battle.Mobs().Where(m => Vector3.Distance(m.transform.position, target.transform.position) > 1.5f).ToArray();
        battle.Aim(target.transform.position);
        SimpleSkill spell = SkillMgr.instance.curSkillScript;
        Assert.True(spell.skillArea.activeSelf);
        Assert.Contains(target, spell.skillArea.GetComponent<SkillAreaTrigger>().targets);
        battle.Release();
        // The release spends one use, leaving 2, and ends the player's part of the turn.
        Assert.Equal(2, GameContext.Instance.GetUserProfiles().skillAmount);
        Assert.Equal("2", battle.Hero.spellUseLeftText.text);
        Assert.Equal(1, GameContext.Instance.GetAchieveProfiles().useArcaneSpellTimes);
        Assert.True(battle.Manager.IsUserInteractFinished);

        // It strikes 0.3 s after the release with twice a launch's damage (6 balls of 4), split over its two hits.
        EngineHost.Run(0.55f);
        // Twice six balls of 4 is 48, split as 24 per hit: 100 - 24 = 76, then 76 - 24 = 52.
        Assert.Equal(76, target.currenthp);
        EngineHost.Run(0.3f);
        Assert.Equal(52, target.currenthp);
        Assert.All(others, m => Assert.Equal(4, m.currenthp));
        EngineHost.Run(1f);
        // After the monsters' turn the round is 2, the mode returns to normal, the area hides and
        // the interaction flag clears.
        Assert.Equal(2, battle.Grid.currentRound);
        Assert.IsType<NormalMode>(battle.Manager.CurMode);
        Assert.False(spell.skillArea.activeSelf);
        Assert.False(battle.Manager.IsUserInteractFinished);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void KillsFillTheSuperButtonWhosePressLaunchesSuperBallsAndSpendsOne()
    {
        // With no super balls left, the press at 459 is refused and the mode stays normal.
        Battle battle = Battle.Open(Boot, 1, c =>
        {
            c.GetUserProfiles().curLevelIndex = 4;
            c.GetUserProfiles().guoZaiAmount = 0;
        });
        battle.Begin();
        NewGuoZaiBtn button = battle.Hero.guozaiBtn;
        button.OnPointerDown(null);
        Assert.IsType<NormalMode>(battle.Manager.CurMode);

        battle.Shoot(Up);
        EngineHost.Run(1f);
        Battle.Hit(battle.Balls()[0], Front(battle));
        EngineHost.Run(4.5f);
        // The kill's 50 energy at 30 per use gives one use and 20 left. The mask is empty because
        // a use is now available.
        Assert.Equal(1, GameContext.Instance.GetUserProfiles().guoZaiAmount);
        Assert.Equal("1", battle.Hero.gzUseLeftText.text);
        Assert.Equal("20 / 30", button.energyText.text);
        Assert.Equal(0f, button.fillMask.fillAmount);
        Back(battle, battle.Balls());

        button.OnPointerDown(null);
        Assert.IsType<SuperMode>(battle.Manager.CurMode);
        battle.Shoot(Up);
        EngineHost.Run(1f);
        // The super launch fires six super balls and no normal ones, spends the only use, and
        // fills the mask.
        Assert.Equal(6, SuperBalls(battle).Count);
        Assert.Empty(battle.Balls());
        Assert.Equal(0, GameContext.Instance.GetUserProfiles().guoZaiAmount);
        Assert.Equal("0", battle.Hero.gzUseLeftText.text);
        Assert.Equal(1f, button.fillMask.fillAmount);

        BaseUnit front = Front(battle);
        front.currenthp = 20;
        Battle.Hit(SuperBalls(battle)[0], front);
        // A super ball hit takes 20 - 12 = 8, twice a normal ball's 4.
        Assert.Equal(12, front.currenthp);
        Back(battle, SuperBalls(battle));
        // Round 3: two turns have passed since the start.
        Assert.Equal(3, battle.Grid.currentRound);
        Assert.IsType<NormalMode>(battle.Manager.CurMode);
        battle.Shoot(Up);
        // Right after a normal shot one ball is active and none are super balls.
        Assert.Single(battle.Balls());
        Stage.Stand<NewGuoZaiBtn>("GuoZaiButton2").SetProgress(30, 30); // filled before its Start: the charge counts
        // The extra button's full charge adds a use: 0 + 1.
        Assert.Equal(1, GameContext.Instance.GetUserProfiles().guoZaiAmount);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void UpToTheirLevelsBothButtonsAreLockedAndKillsDropNoEnergy()
    {
        // At level index 3 both presses are refused, and a kill leaves energy at 0 and super balls
        // at 3.
        Battle battle = Battle.Open(Boot, 1, c => c.GetUserProfiles().curLevelIndex = 3);
        battle.Begin();
        battle.Hero.skillBtn.OnPointerDown(null);
        battle.Hero.guozaiBtn.OnPointerDown(null);
        Assert.IsType<NormalMode>(battle.Manager.CurMode);
        Assert.True(battle.Hero.skillBtn.lockIcon.enabled);
        Assert.True(battle.Hero.guozaiBtn.lockIcon.enabled);

        battle.Shoot(Up);
        EngineHost.Run(1f);
        Battle.Hit(battle.Balls()[0], Front(battle));
        EngineHost.Run(4.5f);
        Assert.Equal(0, battle.Hero.energy);
        Assert.Equal(3, GameContext.Instance.GetUserProfiles().guoZaiAmount);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TheSpellIsRefusedWhileBallsFlyOrWithoutUsesAndAReleaseOutsideThePlayAreaCastsNothing()
    {
        Battle battle = Battle.Open(Boot, 1, c =>
        {
            // SelectFire picks the fire spell, with one use to spend.
            c.SelectFire();
            c.GetUserProfiles().curLevelIndex = 7;
            c.GetUserProfiles().skillAmount = 1;
        });
        battle.Begin();
        SkillButtonPointerDownTrigger button = battle.Hero.skillBtn;
        battle.Shoot(Up);
        // A press while a ball is in flight is refused.
        button.OnPointerDown(null);
        Assert.IsType<NormalMode>(battle.Manager.CurMode);
        EngineHost.Run(1f);
        Back(battle, battle.Balls());

        // The area follows the finger: the monsters it leaves are no longer its targets.
        button.OnPointerDown(null);
        BaseUnit left = battle.Mobs().OrderBy(m => m.transform.position.x).First();
        BaseUnit right = battle.Mobs().OrderBy(m => m.transform.position.x).Last();
        // The aim runs through left and right, then ends at x 3.5. There the area is hidden and
        // left is no longer a target, so the release spends nothing and the turn is not done.
        battle.Aim(left.transform.position, right.transform.position, new Vector3(3.5f, 0f, 0f));
        SimpleSkill spell = SkillMgr.instance.curSkillScript;
        Assert.False(spell.skillArea.activeSelf);
        Assert.DoesNotContain(left, spell.skillArea.GetComponent<SkillAreaTrigger>().targets);
        battle.Release();
        Assert.Equal(1, GameContext.Instance.GetUserProfiles().skillAmount);
        Assert.False(battle.Manager.IsUserInteractFinished);

        left.currenthp = right.currenthp = 100;
        spell.hitTimestamps = new[] { 0.2f, 0.4f, 0.6f, 0.8f, 1f }; // 48 over five hits: all of it
        battle.Aim(right.transform.position);
        battle.Release();
        EngineHost.Run(3f);
        Assert.Equal(100, left.currenthp);
        // Aimed at right alone: left keeps 100 and right loses all 48, to 52. The last use is
        // gone, the mask fills and a further press is refused.
        Assert.Equal(52, right.currenthp);
        Assert.Equal(0, GameContext.Instance.GetUserProfiles().skillAmount);
        Assert.Equal(1, GameContext.Instance.GetAchieveProfiles().useFireSpellTimes);
        Assert.Equal(1f, button.fillMask.fillAmount);
        button.OnPointerDown(null);
        Assert.IsType<NormalMode>(battle.Manager.CurMode);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void ASuperBallNeedsItsSkillsEnergyLessItsPatchesAndTheUsesStopAtThree()
    {
        // The patch lowers the super ball's energy need by 10, shown as "0 / 20" once the battle
        // starts. It has no triggers.
        AbilityPatch patch = ScriptableObject.CreateInstance<AbilityPatch>();
        GZEnergyDecrease decrease = ScriptableObject.CreateInstance<GZEnergyDecrease>();
        decrease.minus = 10;
        patch.abilityModifers = new AbilityModifier[] { decrease };
        patch.abilityTriggers = new AbilityTrigger[0];
        Battle battle = Battle.Open(Boot, 1, c =>
        {
            c.GetUserProfiles().curLevelIndex = 4;
            c.GetUserProfiles().guoZaiAmount = 1;
            c.selectedBullet.upgradePatches.Add(patch);
        });
        battle.Begin();
        Assert.Equal("0 / 20", battle.Hero.guozaiBtn.energyText.text);

        // 50 energy: two more uses (one lost to the cap of three), 10 towards the next.
        battle.Shoot(Up);
        EngineHost.Run(1f);
        Battle.Hit(battle.Balls()[0], Front(battle));
        EngineHost.Run(4.5f);
        Assert.Equal(3, GameContext.Instance.GetUserProfiles().guoZaiAmount);
        Assert.Equal(10, battle.Hero.energy);
        // The energy bar shows full while the uses sit at the cap.
        Assert.Equal(1f, battle.Hero.guozaiBtn.energyBar.fillAmount);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TheSuperButtonIsRefusedWhileBallsFlyAndASuperHitReachesARowFurtherThanABall()
    {
        Battle battle = Battle.Open(Boot, 1, c => c.GetUserProfiles().curLevelIndex = 4);
        battle.Begin();
        battle.Bullets.curSkill.EffectRate = 100;
        NewGuoZaiBtn button = battle.Hero.guozaiBtn;
        battle.Shoot(Up);
        button.OnPointerDown(null);
        Assert.IsType<NormalMode>(battle.Manager.CurMode);
        EngineHost.Run(1f);

        // A ball's effect (here always cast) misses the monster behind the one it hits; a super ball's reaches it.
        BaseUnit hit = Front(battle);
        // The monster behind shares the hit monster's column: their x positions differ by less
        // than 0.1.
        BaseUnit behind = battle.Mobs().First(m => m != hit && Mathf.Abs(m.transform.position.x - hit.transform.position.x) < 0.1f);
        hit.currenthp = behind.currenthp = 30;
        Battle.Hit(battle.Balls()[0], hit);
        // The normal hit leaves no TRA buff on the monster behind, while the super hit at 611 puts
        // one on it.
        Assert.False(behind.GetBuffMgr().IsBuffExist(BuffTemplate.BuffType.TRA));
        Back(battle, battle.Balls());

        button.OnPointerDown(null);
        battle.Shoot(Up);
        EngineHost.Run(1f);
        Battle.Hit(SuperBalls(battle)[0], hit);
        Assert.True(behind.GetBuffMgr().IsBuffExist(BuffTemplate.BuffType.TRA));
        Assert.Empty(Exceptions);
    }
}
