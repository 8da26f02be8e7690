using UnityEngine;

/// <summary>
/// Plays a monster's Spine animations (idle, walk, attack, hits, die) and its selection highlight.
/// </summary>
public class SpineAnimationController : MonoBehaviour
{
    public void playIdle()
    {
        throw new System.NotImplementedException();
    }

    public void playIdle2()
    {
        throw new System.NotImplementedException();
    }

    public void playWalk()
    {
        throw new System.NotImplementedException();
    }

    public void playWalk2()
    {
        throw new System.NotImplementedException();
    }

    public void playAttack()
    {
        throw new System.NotImplementedException();
    }

    public void playCharge()
    {
        throw new System.NotImplementedException();
    }

    public void playBlock()
    {
        throw new System.NotImplementedException();
    }

    public void playHit()
    {
        throw new System.NotImplementedException();
    }

    public void playHit2()
    {
        throw new System.NotImplementedException();
    }

    public void playFireHit()
    {
        throw new System.NotImplementedException();
    }

    public void playFireHit2()
    {
        throw new System.NotImplementedException();
    }

    public void playArcaneHit()
    {
        throw new System.NotImplementedException();
    }

    public void playArcaneHit2()
    {
        throw new System.NotImplementedException();
    }

    /// <returns>How long the die animation lasts, in seconds.</returns>
    public float playDie()
    {
        throw new System.NotImplementedException();
    }

    public bool isCurAnimationFinished()
    {
        throw new System.NotImplementedException();
    }

    public void highlightWhenSelect()
    {
        throw new System.NotImplementedException();
    }

    public void resetColor()
    {
        throw new System.NotImplementedException();
    }
}
