/*
 * One upgrade step for a skill: an icon, a point cost, modifiers that change the skill's numbers,
 * and probability triggers that act on hit targets.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "AbilitySystem/Create Ability Patch") ]
public class AbilityPatch : ScriptableObject
{
    public Sprite patchIcon;
    public int consumePoint;
    public AbilityModifier[] abilityModifers;
    public AbilityTrigger[] abilityTriggers;

    public void ApplyModifiers(SimpleSkill skill)
    {
        // Null slots in the modifier array are skipped, so an asset with empty slots still applies
        // the rest in order.
        for(int i = 0; i < abilityModifers.Length; i++)
        {
            if (abilityModifers[i] != null)
            {
                abilityModifers[i].OnActive(skill);
            }
        }
    }

    public void ApplyTriggers(SimpleSkill skill,BaseUnit target)
    {
        for (int i = 0; i < abilityTriggers.Length; i++)
        {
            AbilityTrigger a = abilityTriggers[i];
            // Nothing happens for a null target, so callers may pass one without checking.
            if (a != null && target != null)
            {
                a.ExecuteTrigger(target);
            }
        }
    }
}
