/*
 * A modifier that lowers a skill's Consume and clamps the result at zero.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "AbilitySystem/Modifier/AttackConsumeDecrease")]
public class AttackConsumeDecrease : AbilityModifier
{
    public int consume;

    public override void OnActive(SimpleSkill ability)
    {
        ability.Consume -= consume;
        if(ability.Consume <= 0)
        {
            // For example, Consume 3 with consume 5 gives -2, which is set to 0.
            ability.Consume = 0;
        }
    }
}
