/*
 * An asset for the upgrade tree of an active skill: patches, costs, and runtime state.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "AbilitySystem/ActiveSkillUpgradeTree")]
public class MagicAbility : ScriptableObject
{
    [TooltipAttribute("三个升级类型，每个只能升级一级")]
    public AbilityPatch[] patches;
    [Header("模板信息，只应在editor修改")]
    public SimpleSkill skillToUpgrade;
    [TooltipAttribute("三个升级类型的技能点数消耗,数组长度要和上面匹配")]
    public int[] cost;

    [Space]
    [Header("技能升级的状态，只应在runtime修改")]
    public int[] updgradeState;
}
