/*
 * An event that deals half the target's current HP as damage.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "AbilitySystem/events/HpDecreaseHalf")]
public class HpDecreaseHalfEvent : AbilityEvent
{
    public string skillname = "arcane";
    public override void OnEventTriggered(BaseUnit target)
    {
        // Integer division rounds down, so 7 HP takes 3 damage and 1 HP takes 0.
        target.takeDamage(skillname, target.Currenthp / 2, Vector2.zero, false);
    }
}
