using Spine;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Plays a monster's Spine animations (idle, walk, attack, hits, die) and its selection highlight.
/// The "2" animations are the loaded pose of the ranged boss. Idle and walk loop; the others play
/// once and hold their last frame until the unit plays another.
/// </summary>
public class SpineAnimationController : MonoBehaviour
{
    private SkeletonAnimation skeletonAnimation;

    void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    private TrackEntry play(string animationName, bool loop)
    {
        return skeletonAnimation.AnimationState.SetAnimation(0, animationName, loop);
    }

    public void playIdle()
    {
        play("idle", true);
    }

    public void playIdle2()
    {
        play("idle2", true);
    }

    public void playWalk()
    {
        play("walk", true);
    }

    public void playWalk2()
    {
        play("walk2", true);
    }

    public void playAttack()
    {
        play("attack", false);
    }

    public void playCharge()
    {
        play("charge", false);
    }

    public void playBlock()
    {
        play("block", false);
    }

    public void playHit()
    {
        play("hit", false);
    }

    public void playHit2()
    {
        play("hit2", false);
    }

    public void playFireHit()
    {
        play("fire_hit", false);
    }

    public void playFireHit2()
    {
        play("fire_hit2", false);
    }

    public void playArcaneHit()
    {
        play("arcane_hit", false);
    }

    public void playArcaneHit2()
    {
        play("arcane_hit2", false);
    }

    /// <returns>How long the die animation lasts, in seconds.</returns>
    public float playDie()
    {
        return play("die", false).animation.duration;
    }

    public bool isCurAnimationFinished()
    {
        TrackEntry current = skeletonAnimation.AnimationState.GetCurrent(0);
        return current == null || current.IsComplete;
    }

    /// <summary>Tints the skeleton with its fill colour while a spell's area covers the unit.</summary>
    public void highlightWhenSelect()
    {
        GetComponent<MeshRenderer>().material.SetFloat("_FillPhase", 0.5f);
    }

    public void resetColor()
    {
        GetComponent<MeshRenderer>().material.SetFloat("_FillPhase", 0f);
    }
}
