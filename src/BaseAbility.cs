/*
 * An asset for the upgrade tree of a bullet skill: patches, their costs, and the upgrade state
 * kept at runtime.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "AbilitySystem/BulletSkillUpgradeTree")]
public class BaseAbility : ScriptableObject
{
    [TooltipAttribute("三个升级类型，第一个升级是可重复升的")]
    public AbilityPatch[] patches;
    [Header("模板信息，只应在editor修改")]
    public BulletSkill skillToUpgrade;
    [TooltipAttribute("三个升级类型的技能点数消耗,数组长度要和上面匹配")]
    public int[] cost;

    [Space]
    [Header("技能升级的状态，只应在runtime修改")]
    public int[] updgradeState;
    [TooltipAttribute("可重复升级技能的升级次数")]
    public int patch1Repeat = 5;
}
