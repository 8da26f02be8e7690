/*
 * Abstract base giving skill effects a common Play, Stop and GetDuration contract, implemented by
 * a particle variant and a Spine variant.
 */
using UnityEngine;

public abstract class SkillEffectPlayer : MonoBehaviour
{
    public abstract void Play();

    public abstract void Stop();

    public abstract float GetDuration();
}
