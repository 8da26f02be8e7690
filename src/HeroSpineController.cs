using UnityEngine;

/// <summary>
/// Plays the hero's Spine animations.
/// </summary>
public class HeroSpineController : MonoBehaviour
{
    public void playIdle()
    {
        throw new System.NotImplementedException();
    }
}
