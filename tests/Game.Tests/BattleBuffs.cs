// The battle's parts for buffs, abilities and the chest: the magician (id 6), whose MobSkill heals
// and shields the monsters beside it, the chest monster (id 16), the chest's reward panel with the
// box's Spine animation and its close button, and the side asset bar that slides in to pay it.
using System;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public partial class Battle
{
    /// <summary>A patch whose one trigger runs the events and casts the buffs at that probability.</summary>
    public static AbilityPatch Patch(float probability, AbilityEvent[] events, params BuffTemplate[] buffs)
    {
        AbilityTrigger trigger = ScriptableObject.CreateInstance<AbilityTrigger>();
        trigger.probability = probability;
        trigger.abilityEvents = new System.Collections.Generic.List<AbilityEvent>(events);
        trigger.abilityBuffs = new System.Collections.Generic.List<BuffTemplate>(buffs);
        AbilityPatch patch = ScriptableObject.CreateInstance<AbilityPatch>();
        patch.abilityModifers = new AbilityModifier[0];
        patch.abilityTriggers = new[] { trigger };
        return patch;
    }

    public static T Asset<T>(Action<T> setup = null) where T : ScriptableObject
    {
        T asset = ScriptableObject.CreateInstance<T>();
        if (setup != null)
        {
            setup(asset);
        }
        return asset;
    }

    /// <summary>The magician: every other turn its skill heals and shields its neighbours.</summary>
    static GameObject Magician()
    {
        return Mob<MagicianUnit>("Magician", m =>
        {
            MobSkill skill = m.gameObject.AddComponent<MobSkill>();
            skill.DefaultPatches = new[] { Patch(1f, new AbilityEvent[] { Asset<HealEvent>() }, Asset<BuffShield>(s => s.type = BuffTemplate.BuffType.SHD)) };
        });
    }

    /// <summary>The chest's reward panel, inactive as the scene holds it.</summary>
    static TreasureChestCtr ChestPanel(Transform parent)
    {
        GameObject panel = Part("TreasureChest", parent);
        panel.SetActive(false);
        TreasureChestCtr chest = panel.AddComponent<TreasureChestCtr>();
        GameObject box = Part("BigTreasureBox", panel.transform);
        Field<TreasureChestCtr>("box").SetValue(chest, box.AddComponent<SkeletonGraphic>());
        box.AddComponent<BigTreasureBoxCtr>();
        return Stage.Fill(chest);
    }

    /// <summary>The side asset bar: its gold and diamond bars slide in when played forward.</summary>
    static SideAssetCtr SideAsset(Transform parent)
    {
        GameObject bar = Part("SideAsset", parent);
        foreach (string name in new[] { "CoinBar", "DiamondBar" })
        {
            DOTweenAnimation slide = Part(name, bar.transform).AddComponent<DOTweenAnimation>();
            slide.autoPlay = false;
            slide.animationType = DOTweenAnimation.AnimationType.LocalMove;
            slide.isRelative = true;
            slide.endValueV3 = new Vector3(200f, 0f, 0f);
            slide.duration = 0.5f;
        }
        return Stage.Fill(bar.AddComponent<SideAssetCtr>());
    }
}
