/*
 * An asset holding only a table of effect-rate upgrade items.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "简化版的技能特性升级表")]
public class EffectTriggerUpgradeTemplate : ScriptableObject
{
    public EffectUpgradeItem[] upgradeItems;
}
