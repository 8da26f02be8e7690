/*
 * Hides itself on Start; Play shows the object and starts the chosen Spine animation on track 0
 * once, without looping, replacing what that track was playing.
 */
using UnityEngine;
using Spine.Unity;

public class ChoosingAnimation : MonoBehaviour {

    SkeletonGraphic skeletonGraphic;

    [Spine.Unity.SpineAnimation]
    public string m_animation;

    private void Awake()
    {
        skeletonGraphic = GetComponent<SkeletonGraphic>();
    }
    // Use this for initialization
    void Start () {
        gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Play()
    {
        gameObject.SetActive(true);
        skeletonGraphic.AnimationState.SetAnimation(0, m_animation, false);
    }
}
