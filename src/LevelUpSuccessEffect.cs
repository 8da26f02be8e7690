/*
 * Plays the upgrade success Spine animation. It sits frozen on its first pose after Awake, and
 * PlayAnimation activates the object, unfreezes it and restarts the single non-looping animation
 * at three times normal speed.
 */
using Spine;
using UnityEngine;
using Spine.Unity;

public class LevelUpSuccessEffect : MonoBehaviour
{
    SkeletonGraphic skeletonGraphic;

    Spine.AnimationState spineAnimationState;
    TrackEntry animation;

    Spine.Skeleton skeleton;

    private void Awake()
    {
        skeletonGraphic = GetComponent<SkeletonGraphic>();
        skeleton = skeletonGraphic.Skeleton;

        spineAnimationState = skeletonGraphic.AnimationState;
        spineAnimationState.TimeScale = 3.0f;
        skeletonGraphic.freeze = true;

        animation = spineAnimationState.SetAnimation(0, "animation", false);
    }

    void Start()
    {
    }

    public void PlayAnimation()
    {
        gameObject.SetActive(true);
        skeletonGraphic.freeze = false;
        spineAnimationState.SetAnimation(0, "animation", false);
    }
}
