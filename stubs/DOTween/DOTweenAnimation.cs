// Stands in for DOTween's DOTweenAnimation component (DG.Tweening): a tween set up by inspector
// values on its GameObject, made when it starts (played then if autoPlay) or when first played.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class DOTweenAnimation : ABSAnimationComponent
    {
        public enum AnimationType { None, Move, LocalMove, Scale, Color, Fade }

        public AnimationType animationType;
        public float delay;
        public float duration = 1;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        public bool isRelative;
        public bool autoPlay = true;
        public Vector3 endValueV3;
        public float endValueFloat;
        public Color endValueColor = Color.white;

        Tween tween;

        void Start()
        {
            if (autoPlay) DOPlay();
            else Create();
        }

        void OnDestroy()
        {
            if (tween != null) tween.Kill();
        }

        Tween Create()
        {
            if (tween != null && !tween.killed) return tween;
            Transform tr = transform;
            Graphic graphic = GetComponent<Graphic>();
            switch (animationType)
            {
                case AnimationType.Move:
                    tween = tr.DOMove(isRelative ? tr.position + endValueV3 : endValueV3, duration);
                    break;
                case AnimationType.LocalMove:
                    tween = ShortcutExtensions.Vector(tr, () => tr.localPosition, x => tr.localPosition = x,
                        isRelative ? tr.localPosition + endValueV3 : endValueV3, duration);
                    break;
                case AnimationType.Scale:
                    tween = tr.DOScale(isRelative ? tr.localScale + endValueV3 : endValueV3, duration);
                    break;
                case AnimationType.Color:
                    // Only a UI Graphic takes a Color tween here, unlike DOTween's component,
                    // which also colours sprite renderers, renderers and lights; any other target
                    // gives no tween.
                    if (graphic == null) return null;
                    tween = DOTweenModuleUI.Make(graphic, () => graphic.color, x => graphic.color = x, endValueColor, duration);
                    break;
                case AnimationType.Fade:
                    CanvasGroup group = GetComponent<CanvasGroup>();
                    if (group != null)
                        tween = new TweenerCore<float, float, FloatOptions>(group, () => group.alpha, x => group.alpha = x, endValueFloat, duration, (a, b, t) => a + (b - a) * t);
                    else if (graphic != null)
                        tween = new TweenerCore<Color, float, ColorOptions>(graphic, () => graphic.color, x => graphic.color = x, endValueFloat, duration,
                            (a, b, t) => new Color(a.r, a.g, a.b, a.a + (b - a.a) * t));
                    else return null;
                    break;
                default:
                    return null;
            }
            tween.delay = delay;
            tween.ease = easeType;
            tween.SetLoops(loops, loopType);
            // This is always false here, unlike DOTween's component, whose autoKill field defaults
            // to true and kills the tween once it finishes; this tween stays alive for replays
            // until OnDestroy.
            tween.autoKill = false;
            tween.playing = false;
            return tween;
        }

        public void DOPlay()
        {
            Tween t = Create();
            if (t != null) t.playing = true;
        }

        public void DOPause()
        {
            if (tween != null) tween.playing = false;
        }

        public void DOPlayForward()
        {
            Tween t = Create();
            if (t != null) { t.backwards = false; t.playing = true; }
        }

        public void DOPlayBackwards()
        {
            Tween t = Create();
            if (t != null) { t.backwards = true; t.playing = true; }
        }

        public void DORewind()
        {
            if (tween != null) tween.Rewind(true);
        }
    }
}
