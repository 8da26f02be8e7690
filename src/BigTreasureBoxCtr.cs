/*
 * Plays treasure-box sounds from Spine animation events: an event named yaohuangkaishi plays audio
 * 29, and one named kaiqibaoxiang plays audio 30.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Assertions;

public class BigTreasureBoxCtr : MonoBehaviour
{
    SkeletonGraphic _spineAnimation;
    Spine.AnimationState spineAnimationState;

    private void Awake()
    {
        _spineAnimation = GetComponent<SkeletonGraphic>();
        spineAnimationState = _spineAnimation.AnimationState;
    }
    // Use this for initialization
    void Start()
    {
        // The handler is attached in Start, after Awake has cached the skeleton, and no code here
        // removes it.
        _spineAnimation.AnimationState.Event += (trackEntry, e) =>
        {
            if (e.data.name == "yaohuangkaishi")
            {
                Debug.Log("摇晃声");
                AudioManager.Instance.Play(29);
            }
            if (e.data.name == "kaiqibaoxiang")
            {
                Debug.Log("宝箱开启声");
                AudioManager.Instance.Play(30);
            }
        };

    }

    // Update is called once per frame
    void Update()
    {

    }


}
