/*
 * An event that damages the target by the Damage of the BulletsManager's current skill.
 */
using UnityEngine;
using PathologicalGames;

[CreateAssetMenu(menuName = "AbilitySystem/events/溅射伤害触发")]
public class SplashDamageEvent : AbilityEvent
{
    public string skillname = "lightning";
    public override void OnEventTriggered(BaseUnit target)
    {
        // Damage is read when the event fires, so it follows whichever skill is current at that
        // moment.
        target.takeDamage(skillname, BulletsManager.instance.curSkill.Damage, Vector2.zero, false);
    }
}
