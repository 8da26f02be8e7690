/*
 * Turns a finished combo into one in-battle reward. OnComboComplete maps the combo count to a
 * level. ExecuteUpgrade then grants damage on a one-in-ten roll, or else a random reward among the
 * ammo, crit and HP bonuses still under their caps. Each Upgrade method reads its table at level
 * minus one and adds to a running total. It stores the effect in comboRewardCtrl.applyUpgrade
 * before showing the reward panel, so most effects are deferred rather than applied at once.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleUpgrade : MonoBehaviour
{
    public ComboRewardCtrl comboRewardCtrl;
    public int[] bulletAmountIncr;
    public int[] bulletDamageIncr;
    public int[] hpIncr;
    public int[] GZUseLimit;
    public int[] SpellUseLimit;
    public float[] crtDamageRate;
    public float currentCrtRate;

    public static BattleUpgrade Instance;
    int levelMax;
    int accHp;
    int accAmount;
    int accDmg;
    float accCrt;
    public const int MaxHpBonus = 15;
    public const int MaxAmountBonus = 15;
    public const int MaxDmgBonus = 3;
    public const float maxCrtBonus = 100f;
    [HideInInspector]
    public bool isHealing = false;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        // The level cap is the shortest of the four reward tables, so each level indexes all of
        // them; the two use-limit tables are not counted.
        levelMax = Mathf.Min(new int[] { hpIncr.Length, bulletAmountIncr.Length, bulletDamageIncr.Length, crtDamageRate.Length });
    }

    public void OnComboComplete(int combo)
    {
        GameContext.Instance.OnComboFinished(combo);
        int upLevel = GetUpgradeLevel(combo);
        UpgradeInBattle(upLevel);
    }

    private int GetUpgradeLevel(int combo)
    {
        int level = 0;

        int startCombo = GameContext.Instance.bonusStartCombo;
        int increment = GameContext.Instance.bonusLevelUpCombo;
        if (combo < startCombo)
        {
            level = 0;
        }
        else
        {
            // For example, with start 5 and step 3: combo 4 gives 0, combo 5 gives 1, and combo 11
            // gives 1 + 6/3 = 3 by integer division, which is then capped at levelMax. A step of 0
            // throws DivideByZeroException.
            level = 1 + (combo - startCombo) / increment;
        }

        if (level > levelMax)
        {
            level = levelMax;
        }

        return level;
    }

    public void UpgradeInBattle(int upLevel)
    {
        ExecuteUpgrade(upLevel);
        FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("ReachDoublehitlevel", upLevel);
    }

    private void UpgradeGZLimit(int upLevel)
    {
        // There is no level-0 guard here, so upLevel must be at least 1 to index the table.
        int increment = GZUseLimit[upLevel - 1];
        if (increment == 0) { return; }
        comboRewardCtrl.applyUpgrade = delegate ()
        {
            BulletsManager.instance.curSkill.useLeft += increment;
            HeroController.instance.SetGZUseLeftText(BulletsManager.instance.curSkill.useLeft);
        };
        comboRewardCtrl.SetGZReward(increment);
        comboRewardCtrl.Show();
    }

    private void UpgradeSpellLimit(int upLevel)
    {
        int increment = SpellUseLimit[upLevel - 1];
        if (increment == 0) { return; }
        comboRewardCtrl.applyUpgrade = delegate ()
        {
            SkillMgr.instance.curSkillScript.useLeft += increment;
            HeroController.instance.SetSpellUseLeftText(SkillMgr.instance.curSkillScript.useLeft);
        };
        comboRewardCtrl.SetSpellReward(increment);
        comboRewardCtrl.Show();
    }

    private void UpgradeAmmo(int level)
    {
        if (level == 0) { return; }
        int increment = bulletAmountIncr[level - 1];

        comboRewardCtrl.applyUpgrade = delegate ()
        {
            // Applying this reward only installs a one-shot hook on BulletsManager; the hook grows
            // both bullet lists by increment and then clears itself.
            BulletsManager.instance.OnUpgradeBulletAmount = delegate
            {
                BulletSkill skill = BulletsManager.instance.curSkill;
                skill.ResizeBulletList(skill.normalBullets.Count + increment);
                skill.ResizeSuperBulletList(skill.superBullets.Count + increment);
                BulletsManager.instance.OnUpgradeBulletAmount = null;
            };
        };
        accAmount += increment;
        comboRewardCtrl.SetBallReward(increment);
        comboRewardCtrl.Show();
    }

    private void UpgradeDmg(int level)
    {
        if (level == 0) { return; }
        int increment = bulletDamageIncr[level - 1];
        // The first normal bullet's damage rises immediately. The deferred delegate then copies
        // that value to every normal bullet and doubles it for super bullets; for example, 4 + 1
        // gives 5 and 10. This needs at least one normal bullet.
        BulletSkill skill = BulletsManager.instance.curSkill;
        Bullet bullet = skill.normalBullets[0];
        int normalDMG = bullet.damage = bullet.damage + increment;
        comboRewardCtrl.applyUpgrade = delegate ()
        {
            for (int i = 0; i < skill.normalBullets.Count; i++)
            {
                skill.normalBullets[i].damage = normalDMG;
            }
            for (int j = 0; j < skill.superBullets.Count; j++)
            {
                skill.superBullets[j].damage = normalDMG * 2;
            }
        };
        accDmg += increment;
        comboRewardCtrl.SetAtkReward(increment);
        comboRewardCtrl.Show();
    }

    private void UpgradeCrt(int level)
    {
        if (level == 0) { return; }
        float rate = crtDamageRate[level - 1];

        comboRewardCtrl.applyUpgrade = delegate ()
        {
            currentCrtRate += rate;
        };
        accCrt += rate;
        comboRewardCtrl.SetCrtReward(rate);
        comboRewardCtrl.Show();
    }

    private void UpgradeHp(int level)
    {
        // isHealing stays true until the stored heal delegate runs.
        isHealing = true;
        if (level == 0) { return; }
        int increment = hpIncr[level - 1];
        comboRewardCtrl.applyUpgrade = delegate ()
        {
            HeroController.instance.GetHeal(increment);
            isHealing = false;
        };
        accHp += increment;
        comboRewardCtrl.SetHPReward(increment);
        comboRewardCtrl.Show();
    }



    private void ExecuteUpgrade(int upLevel)
    {
        if (upLevel == 0) { return; }
        // Integer Range(0, 10) returns 0 to 9, so matching 1 is a one-in-ten chance, tried only
        // while accDmg is under its cap of 3.
        if (accDmg < MaxDmgBonus && UnityEngine.Random.Range(0, 10) == 1)
        {
            UpgradeDmg(upLevel);
            return;
        }

        List<Action<int>> actionlist = new List<Action<int>>();

        // Totals are checked before adding, so a reward can pass its cap once; for example,
        // accAmount 14 plus 3 ends at 17.
        if (accAmount < MaxAmountBonus)
        {
            actionlist.Add(UpgradeAmmo);
        }

        if (accCrt < maxCrtBonus)
        {
            actionlist.Add(UpgradeCrt);
        }

        if (accHp < MaxHpBonus)
        {
            actionlist.Add(UpgradeHp);
        }

        if (actionlist.Count == 0) { return; } // every bonus has reached its cap
        int index = UnityEngine.Random.Range(0, actionlist.Count);
        actionlist[index](upLevel);
    }
}
