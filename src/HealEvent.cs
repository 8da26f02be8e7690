/*
 * An event that heals the target, refreshes its HP bar, and plays a pooled heal effect attached to
 * the unit.
 */
using UnityEngine;
using PathologicalGames;

[CreateAssetMenu(menuName = "AbilitySystem/events/HealEvent")]
public class HealEvent : AbilityEvent
{
    public int hpRecover = 100;
    public string effectName = "heal";
    [TooltipAttribute("在这段时间内目标对象不可被destroy，否则特效pool会产生泄漏")]
    public float effectMaxTimeToAlive = 0.5f;
    public override void OnEventTriggered(BaseUnit target)
    {
        target.Currenthp += hpRecover;
        target.updateHpBar();
        // With an empty or null effect name, it heals without any visual.
        if(effectName == null || effectName == string.Empty)
        {
            return;
        }
        Transform ParticulaAux = PoolManager.Pools["sfxPool"].Spawn(effectName, target.transform.position, target.transform.rotation);
        // Parenting the effect to the target makes it follow the unit as it moves.
        ParticulaAux.parent = target.transform;
        // The unit's return is scheduled 0.1 seconds before the pool despawn.
        target.ReturnEffectToPool(ParticulaAux, effectMaxTimeToAlive - 0.1f);//change the order of the instructions! To prevent premature destroy!
        PoolManager.Pools["sfxPool"].Despawn(ParticulaAux, effectMaxTimeToAlive);
    }
}
