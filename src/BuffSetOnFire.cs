/*
 * A damage-over-time buff that hurts the target on each effect tick.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "AbilitySystem/buff/dot")]
public class BuffSetOnFire : BuffTemplate {
	public int damage;

	public override void OnAdd(BaseUnit target)
	{
        GameContext context = GameContext.Instance;
        UserProfiles up = context.GetUserProfiles();
        CharInfoTemplate temp = context.GetCharInfo(CharID.HUO_YAN);
        // The field is set on the shared asset at each add: twice the flame character's bullet
        // damage, for example 2 × (4+1+1) = 12 at level 2 with the default tables.
        damage = 2 * temp.GetBulletDamage(up.bulletLevel_huoyan);
    }

	public override void OnRemove(BaseUnit target)
	{
		
	}

	public override void OnEffect(BaseUnit target){
        // Each tick plays a hit effect at the target, then deals the stored damage.
        HitEffectManager.instance.PlayHitEffect(target.transform.position);
        target.takeBufDmg(damage);
	}


}
