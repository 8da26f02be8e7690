/*
 * Shrink tweens the scale to endScale over time using the curve, then DORewind returns the
 * transform to its scale from before the tween.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class SkillBtnAnimation :MonoBehaviour {
    public AnimationCurve animationCurve;
    public float time=0.3f;
    public float endScale=0.8f;
    public void Shrink()
    {
        transform.DOScale(endScale, time).SetEase(animationCurve).OnComplete(() =>
        {
            transform.DORewind();
        });
    }
}
