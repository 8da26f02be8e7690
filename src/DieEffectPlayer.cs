/*
 * Plays the one-shot Spine animation named by effectName on track 0 when the object starts. It
 * destroys the object once that track reports completion.
 */
using Spine.Unity;
using UnityEngine;

public class DieEffectPlayer : MonoBehaviour
{
	[SpineEvent]
	public string effectName;
	protected SkeletonAnimation skeletonAnimation;
	protected Spine.AnimationState spineAnimationState;
	protected bool isPlaying;

	#region SpineEvent

	public void play()
	{
		if (!isPlaying)
		{
			isPlaying = true;
			gameObject.SetActive(true);
			spineAnimationState.SetAnimation(0, effectName, false);
		}
	}

	public void stop()
	{
		isPlaying = false;
		gameObject.SetActive(false);
	}

	public void Start()
	{
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		spineAnimationState = skeletonAnimation.AnimationState;
		play();
	}

	public void Update()
	{
		// GetCurrent(0) is null when track 0 has no entry. IsComplete turns true when the
		// non-looping animation reaches its end.
		if (spineAnimationState.GetCurrent(0) != null)
		{
			if (spineAnimationState.GetCurrent(0).IsComplete)
			{
				isPlaying = false;
				Destroy(gameObject);
			}
		}
	}

	#endregion
}
