/*
 * Drives every ParticleSystem under its GameObject as one effect. Start raises their renderers'
 * sorting order, caches the systems, and plays or stops them according to PlayOnEnable, which
 * OnEnable repeats on each activation. GetDuration estimates how long one play lasts, and PlayOnce
 * uses that estimate to schedule Stop. Play, Stop and Roate do nothing until Start has filled the
 * cache.
 */
using UnityEngine;

public class ParticleEffectPlayer : MonoBehaviour
{
    public int SortingOrderOffset = 3;
    public bool PlayOnEnable;

    private ParticleSystem[] effects;

    private void Start()
    {
        // The offset is added to each renderer's existing order, so an order of 2 becomes 5 with
        // the default offset of 3; Start runs once, so the offset is applied once.
        changeParticleSystemSortingOrder(SortingOrderOffset);

		effects = GetComponentsInChildren<ParticleSystem>();
		if (effects == null) {
            Debug.LogError("not attached to a ParticleSystem " + gameObject.name);
			return;
		}

        if (PlayOnEnable) {
            Play();
        } else {
            Stop();
        }
    }

    void OnEnable()
    {
        // On the first activation OnEnable runs before Start, while effects is still null, so
        // nothing happens until Start applies the same choice.
        if (PlayOnEnable) {
            Play();
        } else {
            Stop();
        }
    }

    private void changeParticleSystemSortingOrder(int value)
    {
        ParticleSystemRenderer[] renderers = GetComponentsInChildren<ParticleSystemRenderer>();
        if (renderers == null || renderers.Length == 0) return;

        for (var i = 0; i < renderers.Length; i++)
        {
            renderers[i].sortingOrder += value;
        }
    }

    public float GetDuration()
    {
        float duration = 0f;
        if(effects == null || effects.Length == 0)
		{
		    return duration;
		}

        for (var i = 0; i < effects.Length; i++)
        {
            var main = effects[i].main;
            // A looping system has no end, so -1 is returned at once and the remaining systems are
            // not examined.
            if (main.loop) {
                return -1;
            }

            if (main.duration > duration) {
                duration = main.duration;
            }
        }
        // The longest duration is used, and anything above 1 s is trimmed by 0.3 s: 2.0 gives 1.7,
        // while 0.8 stays 0.8.
        if (duration > 1.0f) {
            duration -= 0.3f;
        }
        return duration;
    }

    public void Play()
	{
		if(effects == null || effects.Length == 0)
		{
			return;
		}

        for (var i = 0; i < effects.Length; i++)
        {
            effects[i].Play();
        }
    }

	public void PlayOnce()
	{
        Play();
        Stop(GetDuration());
    }

    public void Stop()
    {
        if (effects == null || effects.Length == 0) {
			return;
		}

        for (var i = 0; i < effects.Length; i++)
        {
            effects[i].Stop();
        }
    }

    public void Stop(float delay)
    {
        // Invoke finds Stop by name and calls the parameterless overload after delay seconds.
        Invoke("Stop", delay);
    }

    public void Roate(float rad)
    {
        if (effects == null || effects.Length == 0)
        {
            return;
        }

        for (var i = 0; i < effects.Length; i++)
        {
            var main = effects[i].main;
            // main returns a module struct whose setters write through to the system, so the
            // rotation, in radians, reaches each particle system.
            main.startRotation = rad;
        }
    }
}
