/*
 * A modifier that adds a flat amount, 25 by default, to a skill's Damage.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "AbilitySystem/Modifier/增加固定攻击力")]
public class AttackIncreasePlus : AbilityModifier {
	public int increase = 25;
	public override void OnActive(SimpleSkill ability)
    {
		ability.Damage += increase;
	}
}
