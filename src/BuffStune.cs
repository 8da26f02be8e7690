/*
 * A stun buff that does all its work on add: it plays a burst of particles around the target and a
 * sound, then deals one hit.
 */
using UnityEngine;
using PathologicalGames;

[CreateAssetMenu(menuName = "AbilitySystem/buff/stune")]
public class BuffStune : BuffTemplate
{
    public int damage;
    public string instantEffectName;
    public AudioClip sound;
    [Range(0f, 2f)]
    public float effectRandomRange;
    /// <summary>
    /// The five delays space out the follow-up particle effects by 0.02 seconds each, from 0.02 to
    /// 0.1.
    /// </summary>
    private float delay0 = 0.02f;
    private float delay1 = 0.04f;
    private float delay2 = 0.06f;
    private float delay3 = 0.08f;
    private float delay4 = 0.1f;

    /// <summary>
    /// Picks a random offset in a square from -effectRandomRange to +effectRandomRange on x and y,
    /// with z at 0, so each particle spawns at a different spot.
    /// </summary>
    Vector3 GetOffset()
    {
        float dx = Random.Range(-effectRandomRange, effectRandomRange);
        float dy = Random.Range(-effectRandomRange, effectRandomRange);
        return new Vector3(dx, dy, 0);
    }
    public override void OnAdd(BaseUnit target)
    {
        // One effect plays right away and five play after the delays, each at a new random offset,
        // which gives six in all.
        HitEffectManager.instance.PlayParticleEffect(target.transform.position + GetOffset(), instantEffectName);
        HitEffectManager.instance.PlayParticleEffect(target.transform.position + GetOffset(), instantEffectName, delay0);
        HitEffectManager.instance.PlayParticleEffect(target.transform.position + GetOffset(), instantEffectName, delay1);
        HitEffectManager.instance.PlayParticleEffect(target.transform.position + GetOffset(), instantEffectName, delay2);
        HitEffectManager.instance.PlayParticleEffect(target.transform.position + GetOffset(), instantEffectName, delay3);
        HitEffectManager.instance.PlayParticleEffect(target.transform.position + GetOffset(), instantEffectName, delay4);
        SoundManager.instance.PlayAt(target.transform.position,sound);
        GameContext context = GameContext.Instance;
        UserProfiles up = context.GetUserProfiles();
        CharInfoTemplate temp = context.GetCharInfo(CharID.LEI_DIAN);
        // Damage is twice the lightning character's bullet damage at the player's current level.
        // It is recomputed on every add and written to the shared asset field before it is dealt.
        damage = 2* temp.GetBulletDamage(up.bulletLevel_leidian);
        target.takeBufDmg(damage);
    }

    /// <summary>
    /// Nothing happens per tick, so the stun deals its damage only once.
    /// </summary>
    public override void OnEffect(BaseUnit target) {
    }

    public override void OnRemove(BaseUnit target)
    {
    }


}
