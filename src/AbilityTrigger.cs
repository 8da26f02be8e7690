/*
 * A ScriptableObject that, when a roll passes, runs each listed event on the target and then gives
 * it a new buff entity for each listed buff template.
 */
using UnityEngine;
using System.Collections.Generic;

//概率出现的某种事件
[CreateAssetMenu(menuName = "AbilitySystem/Ability components/Probability Trigger")]
public class AbilityTrigger : ScriptableObject
{
    [Range(0, 1)]
    public float probability;
    public List<AbilityEvent> abilityEvents;
    public List<BuffTemplate> abilityBuffs;

    bool IsTriggered()
    {
        // Random.Range with floats includes both ends, so a probability of 1 always fires, and 0
        // fires only on an exact 0 roll.
        return Random.Range(0f, 1f) <= probability;
    }

    void OnTriggered(BaseUnit unit)
    {
        // An immune unit gets no events and no buffs, even after a passing roll.
        if (unit.immune)//伊娃免疫即死类buff
        {
            return;
        }
        for (int i = 0; i < abilityEvents.Count; i++)//Ability Event
        {
            AbilityEvent e = abilityEvents[i];
            if (e != null)
            {
                e.OnEventTriggered(unit);
            }
        }
        for (int i = 0; i < abilityBuffs.Count; i++)//Buff Event
        {
            BuffTemplate b = abilityBuffs[i];
            if (b != null)
            {
                // Each hit builds a new BuffEntity, so units never share one runtime buff.
                unit.AddBuff(new BuffEntity(b));
            }
        }	
    }

    public void ExecuteTrigger( BaseUnit target)
    {
        if (IsTriggered())
        {
            OnTriggered(target);
        }
    }
}
