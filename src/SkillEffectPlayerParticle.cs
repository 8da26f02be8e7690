/*
 * Adapter that forwards the SkillEffectPlayer contract to a ParticleEffectPlayer on the same
 * GameObject, which is found in Start.
 */
using UnityEngine;

public class SkillEffectPlayerParticle : SkillEffectPlayer
{
    public ParticleEffectPlayer effectplayer;

    public float delay;

	// Use this for initialization
	void Start () {
	    effectplayer = GetComponent<ParticleEffectPlayer>();
        if (effectplayer == null)
        {
            // The error message names the parent object, so transform.parent must exist when the
            // component is missing.
            Debug.LogError("not ParticleEffectPlayer attached to SkillEffectPlayerParticle: " + transform.parent.name);
            return;
        }
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void Play()
	{
        effectplayer.Play();
    }

    public override void Stop()
    {
        effectplayer.Stop();
    }

    public override float GetDuration()
    {
        // A delay above 0.1 overrides the particle estimate: a delay of 0.5 returns 0.5, while
        // 0.05 falls back to ParticleEffectPlayer.GetDuration, which returns -1 for looping
        // effects.
        if (delay > 0.1f)  {
            return delay;
        }

        return effectplayer.GetDuration();
    }
}
