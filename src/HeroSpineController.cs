/// <summary>
/// Plays the hero's Spine animations.
/// </summary>
public class HeroSpineController : SpineAnimationController
{
}
