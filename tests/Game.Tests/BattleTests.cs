// The battle's core: a round (launch, hits, the monsters' turn), winning, losing and reviving, and
// the rules beneath them: stars from kills and hp, one monsters' turn a turn, a monster at the hero's
// line, the revive's price.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test opens level 1 through Battle.Open with the shared Boot, sometimes editing the context
/// first. It drives the battle with EngineHost steps and timed runs, and ends by asserting that no
/// exception was logged.
/// </summary>
public class BattleTests : GameTest
{
    /// <summary>
    /// This is the aim passed to Shoot for every launch. The test at 210 shows that an aim just
    /// beside the hero launches nothing, so every helper aims upward.
    /// </summary>
    static readonly Vector3 Up = new Vector3(0f, 2f, 0f);

    /// <summary>The level holds only these rounds, needs that many kills and has no monster at the start.</summary>
    static System.Action<GameContext> Level(int level, int needKill, params string[] rounds)
    {
        // The returned action edits levelDatas for the given level only. Clearing preSpawnMobs
        // leaves only the deploy rows. Each comma-separated entry is a cell, so "1,0,0,0,0,0"
        // gives one monster and "1,0,1,0,0,0" gives two monsters two cells apart.
        return c =>
        {
            c.levelDatas[level].preSpawnMobs = new string[0];
            c.levelDatas[level].mobDeploy = rounds;
            // The stars weigh the kill count against needKill. One kill of one needed stores all
            // three stars at 257, while one kill of two needed stores only the first at 382.
            c.levelDatas[level].needKill = needKill;
        };
    }

    /// <summary>The player launches upward, the first ball hits each monster given, then every ball comes back.</summary>
    internal static void Turn(Battle battle, params BaseUnit[] hits)
    {
        // The shot is followed by a one-second run because the balls leave one after another:
        // there is one ball right after Shoot and six after a second (213, 216). Callers run the
        // engine afterwards so the monsters' turn can play out.
        battle.Shoot(Up);
        EngineHost.Run(1f);
        foreach (BaseUnit mob in hits)
        {
            // Every hit uses Balls()[0], so one ball does all the hitting. Passing no monsters
            // just launches the balls and recalls them.
            Battle.Hit(battle.Balls()[0], mob);
        }
        // The round goes on only once the balls are back. The test at 229 returns every listed
        // ball and then sees the monsters step down.
        foreach (Bullet ball in battle.Balls())
        {
            battle.Return(ball);
        }
    }

    /// <summary>Moves a monster to a row of the grid (local y; the attack line is -6).</summary>
    static BaseUnit AtRow(BaseUnit mob, float y)
    {
        // Only y changes, so the monster keeps its column. Rows are 0.9 apart: a monster at -5.4
        // steps to -6.3 (419) and crosses the -6 line only on its next step.
        mob.transform.localPosition = new Vector3(mob.transform.localPosition.x, y, 0f);
        return mob;
    }

    [Fact]
    public void ARoundLaunchesTheBallsKillsAndGivesTheMonstersOneTurn()
    {
        Battle battle = Battle.Open(Boot, 1, c =>
        {
            c.GetUserProfiles().curLevelIndex = 4;
            // Overloads start at 0, so the count checked at 225 comes only from this kill's
            // energy.
            c.GetUserProfiles().guoZaiAmount = 0;
        });
        // At load there are eight monsters. A shot before Begin launches nothing.
        Assert.Equal(8, battle.Mobs().Count);
        battle.Shoot(Up);
        Assert.Empty(battle.Balls());
        battle.Begin();

        battle.Shoot(Battle.HeroPos + Vector3.left);
        Assert.Empty(battle.Balls());
        battle.Shoot(Up);
        Assert.Single(battle.Balls());
        // The player's input counts as finished as soon as the shot is made, before the other
        // balls have left.
        Assert.True(battle.Manager.IsUserInteractFinished);
        EngineHost.Run(1f);
        Assert.Equal(6, battle.Balls().Count);

        // The lowest monster on screen dies from one hit. The kill is counted at once, but its
        // object is destroyed only within the next 4.5 seconds.
        BaseUnit front = battle.Mobs().OrderBy(m => m.transform.position.y).First();
        Battle.Hit(battle.Balls()[0], front);
        Assert.True(front.IsDead());
        Assert.Equal(1, GameContext.Instance.GetAchieveProfiles().killMonsters);
        EngineHost.Run(4.5f);
        Assert.True(front == null);
        // Its energy (50) flew to the overload button: one overload (30) and 20 towards the next.
        Assert.Equal(1, GameContext.Instance.GetUserProfiles().guoZaiAmount);
        Assert.Equal(20, battle.Hero.energy);

        // The rows are recorded before the returns so the monsters' step can be checked
        // afterwards: each old monster should end 0.9 lower.
        float[] rows = battle.Mobs().Select(m => m.transform.localPosition.y).ToArray();
        foreach (Bullet ball in battle.Balls())
        {
            battle.Return(ball);
        }
        // MainMenu.Field reads the "name" field of the animation playing on Spine track 0, right
        // after the returns.
        Spine.Animation moving = battle.Hero.GetComponent<Hero>().animationController.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState.GetCurrent(0).animation;
        Assert.Equal("walk", MainMenu.Field<string>(moving, "name")); // the hero walks to the first ball back
        EngineHost.Run(1f);
        // Take(rows.Length) compares only the first monsters in the list, which are the old ones
        // in their old order, because the new spawns come after them. Rounding to three places
        // absorbs float drift.
        Assert.Equal(rows.Select(y => System.Math.Round(y - 0.9f, 3)), battle.Mobs().Take(rows.Length).Select(m => System.Math.Round(m.transform.localPosition.y, 3)));
        Assert.Equal(2, battle.Grid.currentRound);
        // Eight monsters less the one kill leaves seven, plus five spawned for round 2. The
        // player's turn is open again, and the hero's hp is still 10.
        Assert.Equal(7 + 5, battle.Mobs().Count);
        Assert.False(battle.Manager.IsUserInteractFinished);
        Assert.Equal(10, battle.Hero.hp);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void KillingTheLastMonsterOfTheLastRowWinsStoresTheStarsPaysAndExits()
    {
        Battle battle = Battle.Open(Boot, 1, Level(1, 1, "1,0,0,0,0,0"));
        battle.Begin();
        UserProfiles profile = GameContext.Instance.GetUserProfiles();

        battle.Shoot(Up);
        EngineHost.Run(1f);
        Battle.Hit(battle.Balls()[0], battle.Mobs()[0]);
        EngineHost.Run(2f);
        // Within two seconds of the only kill, the win is set, the balls are cleared, three stars
        // are stored, curLevelIndex moves to 2 and the perfect count is 1.
        Assert.True(battle.Manager.currentLevelResult.IsWin);
        Assert.Empty(battle.Balls());
        Assert.Equal(new[] { true, true, true }, GameContext.Instance.GetLevelResult(1));
        Assert.Equal(2, profile.curLevelIndex);
        Assert.Equal(1, GameContext.Instance.GetAchieveProfiles().perfectCompleteLevel);

        EngineHost.Run(5f);
        Assert.True(battle.WinPanel.gameObject.activeSelf);
        Assert.True(battle.WinPanel.transform.Find("StoredStars/3Stars").gameObject.activeSelf);
        // The payout to stamina, gold and diamonds is checked only after the five-second run, once
        // the win panel shows.
        Assert.Equal(11, profile.stamina);
        Assert.Equal(140, profile.gold);
        Assert.Equal(5, profile.diamond);
        EngineHost.Run(3f);
        Assert.True(battle.WinPanel.confirmBtn.activeSelf);
        Assert.All(Enumerable.Range(0, 3), i => Assert.True(battle.WinPanel.objStars.GetChild(i).gameObject.activeSelf));

        // Exit leaves for build scene 5 within two seconds.
        battle.WinPanel.Exit();
        Assert.True(RunUntilScene(5, 2f));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TheLastMonsterLeavingInThePlayersTurnWinsWithNoFurtherLaunch()
    {
        Battle battle = Battle.Open(Boot, 1, Level(1, 1, "1,0,0,0,0,0"));
        battle.Begin();
        Turn(battle, battle.Mobs()[0]);
        // At 0.6 seconds the player's turn is already back while the killed monster is still
        // listed. The win comes when it leaves the list a second later, with no further Shoot.
        EngineHost.Run(0.6f);
        Assert.False(battle.Manager.IsUserInteractFinished);
        Assert.Single(battle.Grid.enemyList);
        EngineHost.Run(1f);
        Assert.Empty(battle.Grid.enemyList);
        Assert.True(battle.Manager.currentLevelResult.IsWin);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void AChosenBallSkillFiresItsOwnBalls()
    {
        Battle battle = Battle.Open(Boot, 1);
        battle.Begin();
        BulletSkill fire = GameContext.Instance.fireBulletPrefab.GetComponent<BulletSkill>(); // another hero's balls
        // InitSkill is called by hand on the prefab's component before the skill is chosen.
        fire.InitSkill();
        battle.Bullets.SelectBulletSkill(fire);
        battle.Shoot(Up);
        EngineHost.Run(1f);
        Assert.Contains(fire.normalBullets, b => b.gameObject.activeSelf);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void ReplayFromTheWinPanelSpendsTheStaminaAndLoadsTheBattleAgain()
    {
        Battle battle = Battle.Open(Boot, 1, Level(1, 1, "1,0,0,0,0,0"));
        battle.Begin();
        battle.Shoot(Up);
        EngineHost.Run(1f);
        Battle.Hit(battle.Balls()[0], battle.Mobs()[0]);
        // Ten seconds lets the win and its payout finish before the replay, so the stamina read
        // here is the starting point for the price.
        EngineHost.Run(10f);
        int stamina = GameContext.Instance.GetUserProfiles().stamina;

        battle.WinPanel.OnRestartClick();
        // A new Battle.Last means the battle has loaded again. The stamina drops by the selected
        // level's stamina, and the active scene is build index 3.
        Assert.True(EngineHost.RunUntil(() => Battle.Last != battle, 5f));
        Assert.Equal(stamina - GameContext.Instance.GetSelectedLevelData().stamina, GameContext.Instance.GetUserProfiles().stamina);
        Assert.Equal(3, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void LosingOffersTheReviveWhichClearsTheGridAndDecliningEndsTheLevel()
    {
        // The revive costs ten diamonds. The test at 436 shows that nine is too few.
        Battle battle = Battle.Open(Boot, 1, c => c.GetUserProfiles().diamond = 10);
        battle.Begin();
        UserProfiles profile = GameContext.Instance.GetUserProfiles();
        // Mobs()[1] is moved onto the -6 line with damage 10, the hero's full hp, so Reach ends
        // the hero in one blow.
        BaseUnit front = AtRow(battle.Mobs()[1], -6f);
        front.damage = 10;

        Turn(battle);
        EngineHost.Run(1f);
        battle.Reach(front);
        Assert.Equal(0, battle.Hero.hp);
        Assert.True(battle.Manager.isLose);
        EngineHost.Run(2.5f);
        ResurrectGameObjCtr offer = Object.FindObjectOfType<ResurrectGameObjCtr>();
        Assert.True(offer.ResurrectBtn.gameObject.activeSelf);

        // The revive spends all ten diamonds and restores hp to 10. It also clears the grid down
        // to round 2's five new monsters and hands the turn back to the player.
        offer.ResurrectBtn.onClick.Invoke();
        EngineHost.Run(2f);
        Assert.Equal(0, profile.diamond);
        Assert.Equal(10, battle.Hero.hp);
        Assert.False(battle.Manager.isLose);
        Assert.Equal(5, battle.Mobs().Count);
        Assert.Equal(2, battle.Grid.currentRound);
        Assert.False(battle.Manager.IsUserInteractFinished);

        // With no diamonds left, the second loss hides the revive button. Closing the offer shows
        // the lose panel after one step.
        front = AtRow(battle.Mobs()[0], -6f);
        front.damage = 10;
        Turn(battle);
        EngineHost.Run(1f);
        battle.Reach(front);
        EngineHost.Run(2.5f);
        offer = Object.FindObjectOfType<ResurrectGameObjCtr>();
        Assert.False(offer.ResurrectBtn.gameObject.activeSelf);
        offer.CloseBtn.onClick.Invoke();
        EngineHost.Step();
        Assert.True(battle.LosePanel.gameObject.activeSelf);

        battle.LosePanel.OnRestartClick();
        Assert.True(EngineHost.RunUntil(() => Battle.Last != battle, 3f));
        // Restarting from the lose panel loads a new battle, and the profile's stamina reads 9.
        Assert.Equal(9, profile.stamina);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void StarsCountTheKillsAgainstTheLevelAndTheHpAgainstTheChapter()
    {
        // Two melee two cells apart (out of reach of the ball's buff): one killed, one at the line.
        Battle battle = Battle.Open(Boot, 1, Level(1, 2, "1,0,1,0,0,0"));
        battle.Begin();
        // The survivor sits on the line with damage 3, so the hero ends at 10 - 3 = 7. Its reach
        // ends the level as a win with one kill of the two needed, and it adds no kill.
        BaseUnit survivor = AtRow(battle.Mobs()[1], -6f);
        survivor.damage = 3;
        Turn(battle, battle.Mobs()[0]);
        EngineHost.Run(1f);
        battle.Reach(survivor);
        EngineHost.Run(1f);
        Assert.Equal(7, battle.Hero.hp);
        Assert.True(battle.Manager.currentLevelResult.IsWin);
        Assert.Equal(new[] { true, false, false }, GameContext.Instance.GetLevelResult(1));
        EngineHost.Run(5f);
        Assert.Equal(60, GameContext.Instance.GetUserProfiles().gold);
        Assert.Equal(1, GameContext.Instance.GetAchieveProfiles().killMonsters);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TheMonstersTakeOneTurnHoweverOftenTheRoundIsAskedFor()
    {
        Battle battle = Battle.Open(Boot, 1);
        battle.Begin();
        BaseUnit mob = battle.Mobs()[0];
        float y = mob.transform.localPosition.y;

        // After a full Turn, both round calls are made again in the same frame. Still, the monster
        // moves down only one row (0.9) and the round count stays 2.
        Turn(battle);
        battle.Manager.startNextRound();
        battle.Manager.cancelBulletsStartNextRound();
        EngineHost.Run(2f);
        Assert.Equal(y - 0.9f, mob.transform.localPosition.y, 3);
        Assert.Equal(2, battle.Grid.currentRound);

        // Asking for a round again during the player's turn changes nothing: the round count stays
        // 2.
        battle.Manager.startNextRound();
        EngineHost.Run(2f);
        Assert.Equal(2, battle.Grid.currentRound);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void AMonsterAttacksOnlyFromTheLineAndLeavesWithoutAKill()
    {
        Battle battle = Battle.Open(Boot, 1);
        battle.Begin();
        // At -5.4 the monster is above the line. One step takes it to -6.3 without an attack, so
        // hp stays 10.
        BaseUnit mob = AtRow(battle.Mobs()[1], -5.4f);

        Turn(battle);
        EngineHost.Run(1f);
        Assert.Equal(-6.3f, mob.transform.localPosition.y, 3);
        Assert.Equal(10, battle.Hero.hp);

        Turn(battle);
        EngineHost.Run(1f);
        Assert.True(mob.transform.localPosition.y < -6.3f);
        // Its damage is left as loaded, and hp drops from 10 to 9. The monster is gone one step
        // later, and the kill count stays 0.
        battle.Reach(mob);
        EngineHost.Step();
        Assert.True(mob == null);
        Assert.Equal(9, battle.Hero.hp);
        Assert.Equal(0, GameContext.Instance.GetAchieveProfiles().killMonsters);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void ReviveNeedsTenDiamondsAndTheAdRevivesWithFiveHp()
    {
        // With nine diamonds the offer shows GrayButton instead of ResurrectButton.
        Battle battle = Battle.Open(Boot, 1, c => c.GetUserProfiles().diamond = 9);
        battle.Begin();
        BaseUnit front = AtRow(battle.Mobs()[1], -6f);
        front.damage = 10;
        Turn(battle);
        EngineHost.Run(1f);
        battle.Reach(front);
        EngineHost.Run(2.5f);
        ResurrectGameObjCtr offer = Object.FindObjectOfType<ResurrectGameObjCtr>();
        Assert.False(offer.ResurrectBtn.gameObject.activeSelf);
        Assert.True(offer.GrayButton.gameObject.activeSelf);

        GameContext.Instance.GetUserProfiles().diamond = 10;
        Assert.True(battle.Manager.IsDaimondEnoughToRevive());
        // The ad revive leaves the ten diamonds untouched, gives the hero 5 hp and clears the grid
        // to five monsters, like the paid revive.
        AdMgr.PayRevive();
        EngineHost.Run(2f);
        Assert.Equal(5, battle.Hero.hp);
        Assert.Equal(10, GameContext.Instance.GetUserProfiles().diamond);
        Assert.False(battle.Manager.isLose);
        Assert.Equal(5, battle.Mobs().Count);
        Assert.Empty(Exceptions);
    }
}
