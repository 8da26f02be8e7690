/*
 * A modifier that adds rangePlus to a skill's Range.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "AbilitySystem/Modifier/AttackRangeIncrease")]
public class AttackRangeIncrease : AbilityModifier {
	public float rangePlus;
    public override void OnActive(SimpleSkill ability)
    {
        ability.Range += rangePlus;
    }
}
