/*
 * Per-character data: the unlock rules, base HP and bullet stats, skill prefabs, and five-level
 * upgrade tables. Its methods turn an upgrade level into an actual stat by adding up the table
 * entries below that level or looking one up.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "角色信息模板表")]
public class CharInfoTemplate : ScriptableObject
{
    public string charName = "char";
    public CharID charID;
    public int unlockLevel;
    public int unlockStar = 30;
    public int purchasePrice;
    public int initMaxHP = 10;
    public int ballAmount = 6;
    public int ballDamage = 4;

    public GameObject bulletSkillPrefab;
    public GameObject skillPrefab;

    public BuffTemplate skillBuffTemplate;

    /// <summary>
    /// The default tables have five levels each, so the valid levels run from 0 to 5.
    /// </summary>
    public HPIncreItem[] hpUpgradeTable = new HPIncreItem[5]{
        new HPIncreItem { hp = 1 , goldCost = 500 , magicStoneCost = 10 },
        new HPIncreItem { hp = 1 , goldCost = 800 , magicStoneCost = 20 },
        new HPIncreItem { hp = 1 , goldCost = 1200 , magicStoneCost = 40 },
        new HPIncreItem { hp = 1 , goldCost = 1500 , magicStoneCost = 80 },
        new HPIncreItem { hp = 1 , goldCost = 2000 , magicStoneCost = 120 }
    };
    public BulletUpgradeItem[] ballUpgradeTable = new BulletUpgradeItem[5]{
        new BulletUpgradeItem { damage = 1 , goldCost = 500 , magicStoneCost = 10 },
        new BulletUpgradeItem { damage = 1 , goldCost = 800 , magicStoneCost = 20 },
        new BulletUpgradeItem { damage = 1 , goldCost = 1200 , magicStoneCost = 40 },
        new BulletUpgradeItem { damage = 1 , goldCost = 1500 , magicStoneCost = 80 },
        new BulletUpgradeItem { damage = 1 , goldCost = 2000 , magicStoneCost = 120 }
    };
    public EffectUpgradeItem[] effectUpgradeTable = new EffectUpgradeItem[5]{
        new EffectUpgradeItem { rate = 5 , goldCost = 800 , magicStoneCost = 10 },
        new EffectUpgradeItem { rate = 7 , goldCost = 1200 , magicStoneCost = 20 },
        new EffectUpgradeItem { rate = 9 , goldCost = 1500 , magicStoneCost = 40 },
        new EffectUpgradeItem { rate = 12 , goldCost = 2000 , magicStoneCost = 80 },
        new EffectUpgradeItem { rate = 15 , goldCost = 3000 , magicStoneCost = 120 }
    };

    public int GetUnlockLevel()
    {
        return unlockLevel;
    }

    public int GetUnlockStar()
    {
        return unlockStar;
    }

    /// <summary>
    /// HP is the initial maximum plus the hp of the first level entries. With the defaults, level 3
    /// gives 10 + 3 = 13. A level above the table length throws an out-of-range exception.
    /// </summary>
    public int GetHP(int level)
    {
        if(level == 0)
        {
            return initMaxHP;
        }
        int sum = 0;
        for(int i = 0; i < level; i++)
        {
            sum += hpUpgradeTable[i].hp;
        }
        return initMaxHP + sum;
    }

    /// <summary>
    /// Bullet damage adds up the same way, for example level 2 gives 4 + 1 + 1 = 6.
    /// </summary>
    public int GetBulletDamage(int level)
    {
        if(level == 0)
        {
            return ballDamage;
        }
        int sum = 0;
        for (int i = 0; i < level; i++)
        {
            sum += ballUpgradeTable[i].damage;
        }
        return sum + ballDamage;
    }

    /// <summary>
    /// The level is ignored, so the amount is always ballAmount.
    /// </summary>
    public int GetBulletAmount(int level)
    {
        return ballAmount;
    }

    /// <summary>
    /// Level 0 gives a rate of 1, and level n reads entry n−1, so level 3 gives 9 with the
    /// defaults.
    /// </summary>
    public int GetTriggerRateofLevel(int level){
		if(level == 0) {
			return 1;
		}
		return effectUpgradeTable [level-1].rate;
	}

}
