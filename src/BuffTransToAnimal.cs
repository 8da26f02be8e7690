/*
 * A buff that replaces the unit's avatar with an animal model while it is active and restores it
 * on removal, with an optional sound and particle effect.
 */
using UnityEngine;
using PathologicalGames;

[CreateAssetMenu(menuName = "AbilitySystem/buff/transform")]
public class BuffTransToAnimal : BuffTemplate
{

    public int damage;
    public GameObject avatar;
    public AudioClip audio;
    public AudioClip audioRemove;
    public string effect;

    public override void OnAdd(BaseUnit target)
    {
        Debug.Log("sheep buff triggered");
        // A new avatar instance is made on every add and handed to the unit.
        GameObject go = Instantiate(avatar);
        // The instance is scaled by the grid's mob scale so it matches the size of other mobs.
        go.transform.localScale = go.transform.localScale * GridManager.instance.mobScale;
        target.SetAvatar(go);
        if (audio != null) {
            SoundManager.instance.PlayAt(target.transform.position, audio);
        }
        // The particle plays only for a non-empty name, and the same effect name is used on both
        // add and remove.
        if(effect != null && effect!="")
        {
            HitEffectManager.instance.PlayParticleEffect(target.transform.position, effect);
        }
    }

    public override void OnRemove(BaseUnit target)
    {
        if (effect != null && effect != "")
        {
            HitEffectManager.instance.PlayParticleEffect(target.transform.position, effect);
        }
        // The removal sound is separate from the add sound, and each may be left null to stay
        // silent.
        if (audioRemove != null)
        {
            SoundManager.instance.PlayAt(target.transform.position, audioRemove);
        }
        // The avatar is reverted after the effects play at the target's position.
        target.revertAvatar();
    }

    public override void OnEffect(BaseUnit target)
    {
    }
}
