/*
 * A unit that explodes on death. Unless TRA is active, die disables the collider, plays the attack
 * clip, counts the kill once and waits explodDelay before DieAttack. DieAttack damages every other
 * BaseUnit within radius 1 through takeDelayDamage, plays the blast and removes this unit.
 * BottomDie plays the same blast with no damage.
 */
using UnityEngine;

public class ExplodeUnit : BaseUnit
{
    public int explodeDamage;
    public float explodDelay = 0.9f;
    public float explodeDamageFactor = 1;
    public string blasteffect;
    public override void die()
    {
        if (buffMgr.IsBuffExist(BuffTemplate.BuffType.TRA))
        {
            base.die();
        }else
        {

            if (isDead)
            {
                return;
            }
            isDead = true;

            this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            animationController.playAttack();
            TestGameManager.instance.currentLevelResult.AddKill(1);
            Invoke("DieAttack", explodDelay);
        }

    }
    private void DieAttack()
    {
        // A radius of 1 world unit around the unit's position. The unit's own collider can match,
        // hence the unit != this check.
        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, 1);
        if (cols.Length > 0)
        {
            for (int i = 0; i < cols.Length; i++)
            {
                BaseUnit unit = cols[i].GetComponent<BaseUnit>();
                if (unit && unit!=this)
                {
                    unit.takeDelayDamage(explodeDamage, 0.2f);
                }
            }
        }
        SoundManager.instance.playBombBlast(transform.position);
        HitEffectManager.instance.PlayParticleEffect(transform.position, blasteffect);
        GridManager.instance.removeEnemy(this.gameObject);
        Camera.main.GetComponent<CameraShakeEffect>().Trigger();
    }
    public override void BottomDie()
    {

        SoundManager.instance.playBombBlast(transform.position);
        HitEffectManager.instance.PlayParticleEffect(transform.position, blasteffect);
        GridManager.instance.removeEnemy(this.gameObject);
        Camera.main.GetComponent<CameraShakeEffect>().Trigger();
    }
}
