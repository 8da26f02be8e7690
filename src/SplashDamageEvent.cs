using UnityEngine;
using PathologicalGames;

[CreateAssetMenu(menuName = "AbilitySystem/events/溅射伤害触发")]
public class SplashDamageEvent : AbilityEvent
{
    public string skillname = "lightning";
    public override void OnEventTriggered(BaseUnit target)
    {
        int hpDecrease = BulletsManager.instance.curSkill.Damage;
        target.takeDamage(skillname, hpDecrease, Vector2.zero, false);
    }
}
