/*
 * One-shot Spine effect: Start plays the animation named by effectName once on track 0, and Update
 * destroys the whole GameObject as soon as that entry completes. isPlaying only keeps play from
 * restarting, and stop hides the object without destroying it.
 */
using Spine.Unity;
using UnityEngine;

public class HitEffectPlayer: MonoBehaviour
{
    [Spine.Unity.SpineEvent] public string effectName;

    protected SkeletonAnimation skeletonAnimation;
    protected Spine.AnimationState spineAnimationState;

    protected bool isPlaying;

    // Use this for initialization
    public virtual void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        spineAnimationState = skeletonAnimation.AnimationState;

        play();
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // GetCurrent(0) is null until an animation is set, so completion is tested only once an
        // entry exists.
        if (spineAnimationState.GetCurrent(0) != null && spineAnimationState.GetCurrent(0).IsComplete) {
            isPlaying = false;
            gameObject.SetActive(false);
            Destroy(gameObject);
            return;
        }
    }

    private void play()
    {
        if (isPlaying) return;

        isPlaying = true;
        gameObject.SetActive(true);
        // With loop set to false, IsComplete becomes true after one pass, which triggers the
        // destroy in Update.
        spineAnimationState.SetAnimation(0, effectName, false);
    }

    public void stop()
    {
        isPlaying = false;
        gameObject.SetActive(false);
    }

}
