/*
 * A modifier that lowers a skill's EnergyCost by minus.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "AbilitySystem/Modifier/降低蓄能的需求")]
public class GZEnergyDecrease : AbilityModifier {

	public int minus;

	public override void OnActive(SimpleSkill ability){
		// Unlike AttackConsumeDecrease, there is no clamp here, so the cost can go below zero.
		ability.EnergyCost -= minus;
	}
}
