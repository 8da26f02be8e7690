// Combos: the hits of a turn make the combo, shown on the combo bar; at the turn's end a combo of
// bonusStartCombo (30) or more gives a reward of its level (one more level each 20 hits, up to the
// last level of data/BattleUpgrade.json) and every combo counts for the achievements.
using UnityEngine;
using Xunit;

public class ComboTests : GameTest
{
    [Fact]
    public void TheHitsOfATurnMakeTheComboAndItsRewardComesAtTheTurnsEnd()
    {
        Battle battle = Battle.Open(Boot, 1);
        battle.Begin();
        BaseUnit mob = battle.Mobs()[0];
        mob.currenthp = 1000;
        battle.Shoot(new Vector3(0f, 2f, 0f));
        EngineHost.Run(1f);
        for (int i = 0; i < 30; i++)
        {
            Battle.Hit(battle.Balls()[0], mob);
        }
        ComboCtrl bar = battle.Manager.comboCtrl;
        Assert.True(bar.hitsDisplayGameObject.activeSelf);
        Assert.Equal("30", bar.hitNum.text);
        Assert.Equal("LEVEL 1", bar.comboLevelText.text);
        EngineHost.Run(0.5f);
        Assert.Equal(Vector3.one, battle.Manager.comboWidiget.bg.localScale); // grown to full size

        foreach (Bullet ball in battle.Balls())
        {
            battle.Return(ball);
        }
        ComboRewardCtrl reward = BattleUpgrade.Instance.comboRewardCtrl;
        Assert.True(reward.gameObject.activeSelf);
        Assert.Contains(reward.bigText.text, new[] { "+1", "5%" });
        Assert.Equal(30, GameContext.Instance.GetAchieveProfiles().comboTimes);
        Assert.Equal(0, battle.Manager.CurrentCombo);

        EngineHost.Run(3f);
        Assert.False(reward.gameObject.activeSelf);
        Assert.False(bar.hitsDisplayGameObject.activeSelf);
        Assert.Equal(2, battle.Grid.currentRound);
        Assert.False(battle.Manager.IsUserInteractFinished);
        ComboWidiget widget = battle.Manager.comboWidiget;
        widget.Show(); // hidden while it still grows: it stays hidden
        widget.Hide();
        EngineHost.Run(0.5f);
        Assert.False(widget.text.gameObject.activeSelf);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TheRewardLevelGrowsEveryTwentyHitsPastThirtyUpToTheLastLevel()
    {
        Battle battle = Battle.Open(Boot, 1);
        battle.Begin();
        BattleUpgrade upgrade = BattleUpgrade.Instance;
        BulletSkill skill = battle.Bullets.curSkill;
        int[] combos = { 29, 30, 49, 50, 70, 90 };
        int[] levels = { 0, 1, 1, 2, 3, 3 };
        for (int i = 0; i < combos.Length; i++)
        {
            battle.Hero.hp = 1;
            float crt = upgrade.currentCrtRate;
            int damage = skill.normalBullets[1].damage;
            int balls = skill.normalBullets.Count, superBalls = skill.superBullets.Count;
            upgrade.OnComboComplete(combos[i]);
            string shown = upgrade.comboRewardCtrl.gameObject.activeSelf ? upgrade.comboRewardCtrl.bigText.text : "";
            EngineHost.Run(2.5f);
            if (BulletsManager.instance.OnUpgradeBulletAmount != null)
            {
                // Applied when the balls of the next launch are all back.
                BulletsManager.instance.OnUpgradeBulletAmount();
                Assert.Equal(skill.normalBullets.Count - balls, skill.superBullets.Count - superBalls);
            }
            int level = (battle.Hero.hp - 1) + (int)((upgrade.currentCrtRate - crt) / 5f)
                + (skill.normalBullets[1].damage - damage) + (skill.normalBullets.Count - balls);
            Assert.Equal(levels[i], level);
            Assert.Equal(level == 0 ? "" : upgrade.currentCrtRate > crt ? level * 5 + "%" : "+" + level, shown);
        }
        Assert.Equal(318, GameContext.Instance.GetAchieveProfiles().comboTimes);

        int healed = 0; // the heals stop once they have given MaxHpBonus
        for (int i = 0; i < 60; i++)
        {
            battle.Hero.hp = 1;
            upgrade.OnComboComplete(90);
            EngineHost.Run(2.5f);
            healed += battle.Hero.hp - 1;
        }
        Assert.InRange(healed, 1, BattleUpgrade.MaxHpBonus);
        Assert.Empty(Exceptions);
    }
}
