/*
 * Loops a scale tween forever at Start, growing to endValue over duration and back again, shaped
 * by animationCurve.
 */
using DG.Tweening;
using UnityEngine;

public class BreathAnimation : MonoBehaviour
{
    public AnimationCurve animationCurve;
    public float duration = 0.5f;
    public float endValue = 1.2f;

    // Use this for initialization
    void Start()
    {
        transform.DOScale(endValue, duration).SetEase(animationCurve).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
    }

}
