/*
 * Plays the skill-upgrade Spine effect once each time PlayEffect is called.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class UpgradeSkillEffectCtr : MonoBehaviour
{
    [SpineAnimation(dataField: "_spineAnimation")]
    public string UpGradeSkillEffect;
    public SkeletonGraphic _spineAnimation;
    private void Awake()
    {

    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayEffect()
    {
        Debug.Log("_spineAnimation::" + _spineAnimation + "id===" + _spineAnimation.GetInstanceID());
        // The graphic is unfrozen first so the one-shot animation on track 0 actually advances.
        _spineAnimation.freeze = false;
        _spineAnimation.AnimationState.SetAnimation(0, UpGradeSkillEffect, false);
    }
}
