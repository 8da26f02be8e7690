using UnityEngine;

[CreateAssetMenu(menuName = "AbilitySystem/events/HpDecreaseHalf")]
public class HpDecreaseHalfEvent : AbilityEvent
{
    public string skillname = "arcane";
    public override void OnEventTriggered(BaseUnit target)
    {
        int hpDecrease = target.Currenthp / 2;
        target.takeDamage(skillname, hpDecrease, Vector2.zero, false);
    }
}
