// The chest monster: killing it opens its reward, which the side asset bar pays when the panel
// closes, and then the battle goes on; and the rule beneath: a level's chest is paid once, so a
// level played again has none.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChestTests : GameTest
{
    /// <summary>Level 5 (its chest: 300 gold, 10 diamonds) starts with the chest and a melee, then one more row.</summary>
    static void Level5(GameContext c)
    {
        c.levelDatas[5].preSpawnMobs = new string[0];
        c.levelDatas[5].mobDeploy = new[] { "0,16,0,0,1,0", "1,0,0,0,0,0" };
    }

    /// <summary>A launch whose first ball hits the chest until it dies.</summary>
    static TreasureChestUnit KillChest(Battle battle)
    {
        TreasureChestUnit chest = battle.Mobs().OfType<TreasureChestUnit>().Single();
        battle.Shoot(new Vector3(0f, 2f, 0f));
        EngineHost.Run(1f);
        Bullet ball = battle.Balls()[0];
        while (!chest.IsDead())
        {
            Battle.Hit(ball, chest);
        }
        return chest;
    }

    [Fact]
    public void KillingTheChestOpensItsRewardWhichIsPaidWhenItClosesAndTheBattleGoesOn()
    {
        Battle battle = Battle.Open(Boot, 5, Level5);
        battle.Begin();
        UserProfiles profile = GameContext.Instance.GetUserProfiles();
        int gold = profile.gold, diamond = profile.diamond;

        KillChest(battle);
        TreasureChestCtr panel = BattleSceneUI.Instance.treasureChest;
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal("300", panel.transform.Find("coinText").GetComponent<Text>().text);
        Assert.Equal("10", panel.transform.Find("diamondText").GetComponent<Text>().text);
        Assert.Empty(battle.Balls());
        Assert.Equal(2, GameContext.Instance.chestMgr.GetLevelChestState(5));
        EngineHost.Run(3f);
        Assert.Equal(1, battle.Grid.currentRound);
        Assert.Equal(gold, profile.gold);

        panel.transform.Find("closeBtn").GetComponent<Button>().onClick.Invoke();
        Assert.False(panel.gameObject.activeSelf);
        EngineHost.Run(3f);
        Assert.Equal(gold + 300, profile.gold);
        Assert.Equal(diamond + 10, profile.diamond);
        Assert.Equal(2, battle.Grid.currentRound);
        Assert.Equal(2, battle.Mobs().Count);
        Assert.False(battle.Manager.IsUserInteractFinished);
        EngineHost.PressKey(KeyCode.I); // no key pays the chest again
        EngineHost.Step();
        EngineHost.ReleaseKey(KeyCode.I);
        EngineHost.Run(3f);
        Assert.Equal(gold + 300, profile.gold);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void ALevelsChestIsPaidOnceSoTheGameStartedAgainHasNoneInThatLevel()
    {
        Battle battle = Battle.Open(Boot, 5, Level5);
        battle.Begin();
        KillChest(battle);
        BattleSceneUI.Instance.treasureChest.transform.Find("closeBtn").GetComponent<Button>().onClick.Invoke();
        EngineHost.Run(3f);

        // The game is started again before the level's end: the reward is kept, the chest gone.
        battle = Battle.Open(Restart, 5, Level5);
        Assert.Equal(300, GameContext.Instance.GetUserProfiles().gold);
        Assert.Equal(2, GameContext.Instance.chestMgr.GetLevelChestState(5));
        Assert.IsNotType<TreasureChestUnit>(Assert.Single(battle.Mobs()));
        Assert.Empty(Exceptions);
    }
}
