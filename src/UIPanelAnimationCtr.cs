/*
 * Pops a panel in. Each enable resets the RectTransform to scale 0.2 and tweens it to 1 over
 * PopOutTime along animationCurve. When the tween completes, it invokes action and enables an
 * Animator if there is one. Disabling resets the scale so the next enable plays the pop again.
 */
using UnityEngine;
using DG.Tweening;

public class UIPanelAnimationCtr : MonoBehaviour {
    public float PopOutTime = 0.8f;
    public AnimationCurve animationCurve;
    public UnityEngine.Events.UnityEvent action;
    void Start () {
    }
    void Update () {
    }
    private void OnEnable () {
        SetStartLocalScale (GetComponent<RectTransform> ());
        PopOutAnimation (GetComponent<RectTransform> ());
    }
    private void OnDisable () {
        SetStartLocalScale (GetComponent<RectTransform> ());
    }
    private void SetStartLocalScale (params RectTransform[] rects) {
        for (int i = 0; i < rects.Length; i++) {
            rects[i].localScale = 0.2f * Vector3.one;
        }
    }
    private void PopOutAnimation (params RectTransform[] rects) {
        for (int i = 0; i < rects.Length; i++) {
            rects[i].DOScale (1, PopOutTime).SetEase (animationCurve).OnComplete (() => {
                action.Invoke ();
                Animator anim = GetComponent<Animator> ();
                if (anim) {
                    anim.enabled = true;
                }
            });
        }
    }
}
