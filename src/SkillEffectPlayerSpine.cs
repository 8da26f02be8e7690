/*
 * Spine-based skill effect: Start plays effectName once on track 0, Update calls Stop when that
 * entry completes, and Stop only hides the GameObject, so the effect can be played again. Play
 * records the animation's length for GetDuration.
 */
using Spine.Unity;
using UnityEngine;
using Spine;

public class SkillEffectPlayerSpine : SkillEffectPlayer
{
    [SpineEvent]
    public string effectName;

    protected SkeletonAnimation skeletonAnimation;
    protected Spine.AnimationState spineAnimationState;

    protected bool isPlaying;
    public bool IsPlaying
    {
        get { return isPlaying; }
    }

    /// <summary>
    /// Zero until Play gets a track entry; after that it holds that animation's length in seconds.
    /// </summary>
    private float duration;

    // Use this for initialization
    public void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        spineAnimationState = skeletonAnimation.AnimationState;

        Play();
    }

    // Update is called once per frame
    public void Update()
    {
        if (spineAnimationState.GetCurrent(0) != null && spineAnimationState.GetCurrent(0).IsComplete) {
            Stop();
            return;
        }
    }

    public override void Play()
    {
        // Blocks a restart while active; isPlaying is cleared only by Stop.
        if (isPlaying) return;

        isPlaying = true;
        // The object is reactivated here because Stop deactivates it, and an inactive object gets
        // no Update, so completion is only noticed while it is active.
        gameObject.SetActive(true);
        var entry = spineAnimationState.SetAnimation(0, effectName, false);
        if (entry != null) duration = entry.animation.duration;
    }

    public override void Stop()
    {
        isPlaying = false;
        gameObject.SetActive(false);
    }

    public override float GetDuration()
    {
        return duration;
    }
}
