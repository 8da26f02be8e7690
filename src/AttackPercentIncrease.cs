/*
 * A modifier that scales Damage by one plus increaseRate.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "AbilitySystem/Modifier/AttackPercentIncrease")]
public class AttackPercentIncrease : AbilityModifier {

	public float increaseRate = 0.25f ;
	public override void OnActive(SimpleSkill ability)
    {
        // The cast truncates: 40 becomes 50, but 10 becomes 12.5 and is stored as 12.
        ability.Damage = (int)(ability.Damage * (1 + increaseRate));
	}
}
