// Buffs and abilities: a ball's hit casts its hero's buff on the monsters beside it, buffs act in
// the monsters' turn and end when their time is up (burn, sheep, stun, shield), the magician's
// skill heals and shields its neighbours, and ability patches change their skill and run their
// events on the targets.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BuffTests : GameTest
{
    /// <summary>Level 1 holds only this row of monsters; the hero is chosen.</summary>
    static System.Action<GameContext> Row(string row, CharID hero)
    {
        return c =>
        {
            c.levelDatas[1].preSpawnMobs = new string[0];
            c.levelDatas[1].mobDeploy = new[] { row };
            c.SelectChar(hero);
        };
    }

    /// <summary>Opens level 1, gives the monsters 30 hp and the hero's balls a sure effect.</summary>
    static Battle Open(System.Func<GameContext> boot, string row, CharID hero)
    {
        Battle battle = Battle.Open(boot, 1, Row(row, hero));
        battle.Begin();
        battle.Bullets.curSkill.EffectRate = 100;
        foreach (BaseUnit mob in battle.Mobs())
        {
            mob.maxHp = mob.currenthp = 30;
        }
        return battle;
    }

    /// <summary>A launch; the first ball hits the monsters given; then every ball comes back and the monsters play.</summary>
    static void Turn(Battle battle, params BaseUnit[] hits)
    {
        BattleTests.Turn(battle, hits);
        EngineHost.Run(2f);
    }

    static bool Has(BaseUnit mob, BuffTemplate.BuffType type)
    {
        return mob.GetBuffMgr().IsBuffExist(type);
    }

    [Fact]
    public void AFireBallSetsTheMonstersBesideItsHitOnFireUntilTheirTwoTurnsAreUp()
    {
        Battle battle = Open(Boot, "1,1,1,1,0,0", CharID.HUO_YAN);
        List<BaseUnit> mobs = battle.Mobs();
        BaseUnit left = mobs[0], hit = mobs[1], right = mobs[2], far = mobs[3];
        right.currenthp = 16;

        Turn(battle, hit);
        Assert.True(Has(left, BuffTemplate.BuffType.DMG));
        Assert.True(Has(right, BuffTemplate.BuffType.DMG));
        Assert.False(Has(hit, BuffTemplate.BuffType.DMG));
        Assert.False(Has(far, BuffTemplate.BuffType.DMG));
        // The burn is twice the fire ball's damage (4), each monsters' turn.
        Assert.Equal(26, hit.currenthp);
        Assert.Equal(22, left.currenthp);
        Assert.Equal(8, right.currenthp);
        Assert.Equal(30, far.currenthp);

        // A burn that takes the last hp kills in the monsters' turn.
        Turn(battle);
        Assert.Equal(14, left.currenthp);
        Assert.True(right.IsDead());
        Assert.Equal(1, GameContext.Instance.GetAchieveProfiles().killMonsters);
        Turn(battle);
        Assert.Equal(14, left.currenthp);
        Assert.False(Has(left, BuffTemplate.BuffType.DMG));
        battle.Bullets.curSkill.EffectRate = 0; // a rate of 0% never sets a fire
        for (int i = 0; i < 1000; i++)
        {
            battle.Bullets.curSkill.TriggerEffect(far);
        }
        Assert.False(Has(far, BuffTemplate.BuffType.DMG));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void ASheepTakesDoubleDamageHurtsTheHeroForOneAndTurnsBackWhenItsTimeIsUp()
    {
        Battle battle = Open(Boot, "1,1,1,0,0,0", CharID.AO_SHU);
        List<BaseUnit> mobs = battle.Mobs();
        BaseUnit left = mobs[0], right = mobs[2];
        SpineAnimationController avatar = right.animationController;
        left.damage = right.damage = 3;

        Turn(battle, mobs[1], right);
        Assert.True(Has(right, BuffTemplate.BuffType.TRA));
        Assert.NotEqual(avatar, right.animationController);
        Assert.Equal(22, right.currenthp);
        battle.Reach(left);
        Assert.Equal(9, battle.Hero.hp);

        Turn(battle);
        Assert.True(Has(right, BuffTemplate.BuffType.TRA));
        Turn(battle);
        Assert.False(Has(right, BuffTemplate.BuffType.TRA));
        Assert.Equal(avatar, right.animationController);
        Assert.True(avatar.gameObject.activeSelf);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TheMagicianHealsAndShieldsItsNeighboursAndAShieldTakesNoDamageNorStun()
    {
        Battle battle = Open(Boot, "1,6,1,0,1,0", CharID.LEI_DIAN);
        List<BaseUnit> mobs = battle.Mobs();
        BaseUnit left = mobs[0], magician = mobs[1], right = mobs[2], far = mobs[3];

        // The stun hurts at once (twice the lightning ball's damage, 4) and no more after.
        Turn(battle, right, far);
        Assert.True(Has(magician, BuffTemplate.BuffType.DMG));
        Assert.Equal(22, magician.currenthp);
        Assert.Equal(26, right.currenthp);
        Assert.Equal(26, far.currenthp);

        // Its second turn: the magician's skill heals and shields the monsters beside it.
        Turn(battle);
        Assert.Equal(22, magician.currenthp);
        Assert.Equal(30, right.currenthp);
        Assert.Equal(26, far.currenthp);
        Assert.True(Has(left, BuffTemplate.BuffType.SHD));
        Assert.True(Has(right, BuffTemplate.BuffType.SHD));
        Assert.False(Has(far, BuffTemplate.BuffType.SHD));

        Turn(battle, right, magician);
        Assert.Equal(30, right.currenthp);
        Assert.False(Has(right, BuffTemplate.BuffType.DMG));
        Assert.Equal(18, magician.currenthp);
        Assert.False(Has(magician, BuffTemplate.BuffType.DMG));
        Turn(battle);
        Turn(battle);
        Assert.False(Has(right, BuffTemplate.BuffType.SHD));
        Assert.Empty(Exceptions);
    }

    static MobSkill Skill(AbilityPatch[] defaults, params AbilityPatch[] upgrades)
    {
        MobSkill skill = new GameObject("Skill").AddComponent<MobSkill>();
        skill.DefaultPatches = defaults;
        skill.upgradePatches = new List<AbilityPatch>(upgrades);
        return skill;
    }

    [Fact]
    public void PatchesChangeTheirSkillAndTheLastTriggerRunsItsEventsOnTheSkillsTargets()
    {
        Battle battle = Open(Boot, "1,1,0,0,1,1", CharID.AO_SHU);
        List<BaseUnit> mobs = battle.Mobs();
        mobs[3].immune = true;
        AbilityPatch modifiers = Battle.Asset<AbilityPatch>(p =>
        {
            p.abilityTriggers = new AbilityTrigger[0];
            p.abilityModifers = new AbilityModifier[] {
                Battle.Asset<AttackIncreasePlus>(m => m.increase = 25),
                Battle.Asset<AttackPercentIncrease>(m => m.increaseRate = 0.25f),
                Battle.Asset<AttackRangeIncrease>(m => m.rangePlus = 1f),
                Battle.Asset<AttackConsumeDecrease>(m => m.consume = 15),
                Battle.Asset<CastLimitInLevel>(m => m.plus = 1)
            };
        });
        MobSkill wide = Skill(new[] { modifiers, Battle.Patch(1f, new AbilityEvent[] { Battle.Asset<SplashDamageEvent>() }) },
            Battle.Patch(1f, new AbilityEvent[] { Battle.Asset<HpDecreaseHalfEvent>() }));
        MobSkill deadly = Skill(new[] { Battle.Patch(1f, new AbilityEvent[] { Battle.Asset<SplashDamageEvent>(), Battle.Asset<DieInstantlyEvent>() }) });
        EngineHost.Step();
        Assert.Equal(43, wide.Damage);
        Assert.Equal(2.5f, wide.Range);
        Assert.Equal(0, wide.Consume);
        Assert.Equal(3, wide.useLimit);

        // The upgrade's trigger replaced the default one: the targets lose half their hp.
        wide.Cast(mobs[0].transform.position);
        // The splash deals the ball's damage (4); the kill spares the immune.
        deadly.Cast(mobs[2].transform.position);
        EngineHost.Run(1f);
        Assert.Equal(15, mobs[0].currenthp);
        Assert.Equal(15, mobs[1].currenthp);
        Assert.True(mobs[2].IsDead());
        Assert.Equal(26, mobs[2].currenthp);
        Assert.Equal(30, mobs[3].currenthp);
        Assert.False(mobs[3].IsDead());
        Assert.Empty(Exceptions);
    }
}
