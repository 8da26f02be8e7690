/*
 * A modifier that raises a skill's use limit by plus.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "AbilitySystem/Modifier/增加过载和主动技能使用次数")]
public class CastLimitInLevel : AbilityModifier {

	public int plus;

	public override void OnActive(SimpleSkill ability){
        ability.useLimit += plus;
	}
}
