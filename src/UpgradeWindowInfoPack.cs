/*
 * Builds the three upgrade cards shown for one hero: ball damage, hit points and special effect.
 * GetUpgradeCard reads the hero's current levels from the user profile, caps them at 5, and looks
 * up costs and stat values from the game context. It marks a card enabled only when both its gold
 * cost and its own stone cost are covered and the stat is not maxed. Enabled cards carry a
 * callback that spends the currencies, raises the matching profile level, notifies the context,
 * saves and logs an analytics event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds one card's display and purchase state; GetUpgradeCard fills every field except isADEnable
/// and onADUpgrade, which keep false and null there.
/// </summary>
public class UpgradeCardInfo {
    public CharID type; //英雄类型
    public string name; //升级类型名字
    public int level; //升级类型当前等级

    public bool isEnable; //是否可以升级
    public bool isMax; //是否已经达到最大等级
    public int value; //某升级类型的值
    public string valueStr; //某升级类型的值的字符串
    public int goldCost; //升级所需金币
    public int goldPossessed; //拥有的金币
    public int stoneCost; //升级所需的魔法石
    public int stonePossessed; //拥有的魔法石
    public bool isADEnable;//是否可以播放广告免费升级

    public Action onUpgrade; //升级委托
    public Action onADUpgrade;//广告免费升级委托
}
public class UpgradeWindowInfoPack {
    //关卡上限
    public int maxFirePage;
    public int curFirePage;
    public int maxArcanePage;
    public int curArcanePage;
    public int maxLightningPage;
    public int curLightningPage;

    //HP
    public int maxHPLevel;
    public int currentHPLevel;

    //ammo
    public int maxAmmoLevel;
    public int currentAmmoLevel;

    public int maxFireGZLevel;
    public int currentFireGZLevel;
    public int maxArcanceGZLevel;
    public int currentArcaneGZLevel;
    public int maxLightningGZLevel;
    public int currentLightningGZLevel;

    public int maxFireSpellLevel;
    public int currentFireSpellLevel;

    public int maxArcanceSpellLevel;
    public int currentArcaneSpellLevel;

    public int maxLightningSpellLevel;
    public int currentLightningSpellLevel;

    /// <summary>
    /// The profile is fetched once in the constructor, so every GetUpgradeCard call and every
    /// callback it creates works on this same profile object.
    /// </summary>
    private GameContext ctx;
    private UserProfiles profile;

    public UpgradeWindowInfoPack() {
        ctx = GameContext.Instance;
        profile = ctx.GetUserProfiles();
    }

    /// <summary>
    /// 根据英雄种类获取其各种可升级属性
    /// 伤害，血量，施法功能
    /// </summary>
    /// <returns>The upgrade card.</returns>
    /// <param name="type">Type.</param>
    public List<UpgradeCardInfo> GetUpgradeCard(CharID type) {
        // The levels stay 0 when type matches none of the three cases, so an unknown hero is shown
        // at level 0.
        int hpLevel = 0;
        int gzLevel = 0;
        int spellLevel = 0;

        switch (type) {
            case CharID.AO_SHU:
                hpLevel = profile.HPLevel_aoshu;
                gzLevel = profile.bulletLevel_aoshu;
                spellLevel = profile.EffectLevel_aoshu;
                break;
            case CharID.HUO_YAN:
                hpLevel = profile.HPLevel_huoyan;
                gzLevel = profile.bulletLevel_huoyan;
                spellLevel = profile.EffectLevel_huoyan;
                break;
            case CharID.LEI_DIAN:
                hpLevel = profile.HPLevel_leidian;
                gzLevel = profile.bulletLevel_leidian;
                spellLevel = profile.EffectLevel_leidian;
                break;
            default:
                break;
        }

        bool hpMax = false;
        bool gzMax = false;
        bool spellMax = false;

        // Levels at or above 5 are clamped to 5 and flagged as maxed; e.g. a stored 7 displays as
        // level 5 with isMax true.
        if (hpLevel >= 5) {
            hpMax = true;
            hpLevel = 5;
        }
        if (gzLevel >= 5) {
            gzMax = true;
            gzLevel = 5;
        }
        if (spellLevel >= 5) {
            spellMax = true;
            spellLevel = 5;
        }

        CharInfoTemplate charInfo = ctx.GetCharInfo(type);
        // For a maxed stat the level-4 cost item is read in place of level 5; the card still gets
        // cost numbers, and the maxed flag keeps it from being enabled.
        HPIncreItem hpItem = hpLevel < 5 ? ctx.GetHPUpgradeItem(type, hpLevel) : ctx.GetHPUpgradeItem(type, 4);
        BulletUpgradeItem gzItem = gzLevel < 5 ? ctx.GetBulletUpgradeItem(type, gzLevel) : ctx.GetBulletUpgradeItem(type, 4);
        EffectUpgradeItem spellItem = spellLevel < 5 ? ctx.GetEffectUpgradeItem(type, spellLevel) : ctx.GetEffectUpgradeItem(type, 4);

        UpgradeCardInfo hpCard = new UpgradeCardInfo() { name = "HP", level = hpLevel };
        hpCard.isMax = hpMax;
        hpCard.type = type;
        // The stat value is computed at the clamped level, and valueStr appends it directly to the
        // name; e.g. "HP" and 120 give "HP120".
        hpCard.value = charInfo.GetHP(hpLevel);
        hpCard.valueStr = hpCard.name + hpCard.value;
        hpCard.goldCost = hpItem.goldCost;
        hpCard.goldPossessed = profile.Gold;
        hpCard.stoneCost = hpItem.magicStoneCost;
        hpCard.stonePossessed = profile.hpStone;
        // Each stat is paid with gold plus its own stone type, here hpStone; if any check fails,
        // isEnable stays false and onUpgrade stays null, so callers must check before invoking.
        if (profile.hpStone >= hpCard.stoneCost && profile.Gold >= hpCard.goldCost && !hpMax) {
            hpCard.isEnable = true;
            // The callback deducts the costs recorded on the card when it was built and increments
            // the hero's level in the profile; build a new card list after an upgrade to get the
            // next level's costs and enabled state.
            hpCard.onUpgrade = () => {
                profile.Gold -= hpCard.goldCost;
                profile.hpStone -= hpCard.stoneCost;
                switch (hpCard.type) {
                    case CharID.AO_SHU:
                        hpLevel = profile.HPLevel_aoshu++;
                        break;
                    case CharID.HUO_YAN:
                        hpLevel = profile.HPLevel_huoyan++;
                        break;
                    case CharID.LEI_DIAN:
                        hpLevel = profile.HPLevel_leidian++;
                        break;
                    default:
                        break;
                }
                // The context is notified before the profile is saved, and the analytics event is
                // sent last with the hero type appended to the event name.
                ctx.OnUpgraded();
                ctx.SaveAll();

                FenreVik.AreAnalyticsUnityClient.AresDesignEvent("FinishBarrierUpgrade" + hpCard.type.ToString());
            };
        }

        UpgradeCardInfo dmgCard = new UpgradeCardInfo() { name = "Ball Damage", level = gzLevel };
        dmgCard.isMax = gzMax;
        dmgCard.type = type;
        // The shown damage is per-ball damage times ball count at this level; e.g. 12 damage and 3
        // balls give 36.
        dmgCard.value = charInfo.GetBulletDamage(gzLevel) * charInfo.GetBulletAmount(gzLevel);
        dmgCard.valueStr = dmgCard.name + dmgCard.value;
        dmgCard.goldCost = gzItem.goldCost;
        dmgCard.goldPossessed = profile.Gold;
        dmgCard.stoneCost = gzItem.magicStoneCost;
        // Damage upgrades spend dmgStone and raise the hero's bulletLevel field.
        dmgCard.stonePossessed = profile.dmgStone;
        if (profile.dmgStone >= dmgCard.stoneCost && profile.Gold >= dmgCard.goldCost && !gzMax) {
            dmgCard.isEnable = true;
            dmgCard.onUpgrade = () => {
                profile.Gold -= dmgCard.goldCost;
                profile.dmgStone -= dmgCard.stoneCost;
                switch (dmgCard.type) {
                    case CharID.AO_SHU:
                        hpLevel = profile.bulletLevel_aoshu++;
                        break;
                    case CharID.HUO_YAN:
                        hpLevel = profile.bulletLevel_huoyan++;
                        break;
                    case CharID.LEI_DIAN:
                        hpLevel = profile.bulletLevel_leidian++;
                        break;
                    default:
                        break;
                }
                ctx.OnUpgraded();
                ctx.SaveAll();

                FenreVik.AreAnalyticsUnityClient.AresDesignEvent("FnishBallUpgrade" + dmgCard.type.ToString());
            };
        }
        UpgradeCardInfo effectCard = new UpgradeCardInfo() { name = "Special Effect", level = spellLevel };
        effectCard.isMax = spellMax;
        effectCard.type = type;
        // The effect card's value is the trigger rate at the clamped level, and its upgrade spends
        // effectStone.
        effectCard.value = charInfo.GetTriggerRateofLevel(spellLevel);
        effectCard.valueStr = effectCard.name + effectCard.value;
        effectCard.goldCost = spellItem.goldCost;
        effectCard.goldPossessed = profile.Gold;
        effectCard.stoneCost = spellItem.magicStoneCost;
        effectCard.stonePossessed = profile.effectStone;
        if (profile.effectStone >= effectCard.stoneCost && profile.Gold >= effectCard.goldCost && !spellMax) {
            effectCard.isEnable = true;
            effectCard.onUpgrade = () => {
                profile.Gold -= effectCard.goldCost;
                profile.effectStone -= effectCard.stoneCost;
                switch (effectCard.type) {
                    case CharID.AO_SHU:
                        hpLevel = profile.EffectLevel_aoshu++;
                        break;
                    case CharID.HUO_YAN:
                        hpLevel = profile.EffectLevel_huoyan++;
                        break;
                    case CharID.LEI_DIAN:
                        hpLevel = profile.EffectLevel_leidian++;
                        break;
                    default:
                        break;
                }
                ctx.OnUpgraded();
                ctx.SaveAll();

                FenreVik.AreAnalyticsUnityClient.AresDesignEvent("FnishMagicUpgrade" + effectCard.type.ToString());
            };
        }

        // The returned order is damage, HP, effect, which differs from the build order; any caller
        // reading the list by index gets the cards in this order.
        List<UpgradeCardInfo> list = new List<UpgradeCardInfo>();
        list.Add(dmgCard);
        list.Add(hpCard);
        list.Add(effectCard);
        return list;
    }
}
