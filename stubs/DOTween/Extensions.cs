// Stands in for DOTween's extension methods (DG.Tweening): the Transform shortcuts, the tween
// settings, and the UI module's DOColor.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

        internal static TweenerCore<Vector3, Vector3, VectorOptions> Vector(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3, Vector3, VectorOptions>(target, getter, setter, endValue, duration, Lerp);
        }

        /// <summary>
        /// The snapping argument is ignored here and in DOMoveY and DOShakePosition, unlike
        /// DOTween, where true rounds each value to a whole number.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.position, x => target.position = x, endValue, duration);
        }

        // Only y moves; x and z stay where they are at each step.
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.position, x => target.position = x,
                new Vector3(0, endValue, 0), duration, (a, b, t) =>
                {
                    Vector3 p = target.position;
                    p.y = a.y + (b.y - a.y) * t;
                    return p;
                });
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, x => target.localScale = x, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // Shakes localPosition in the XY plane through vibrato * duration random points (each
        // turned about 180 degrees +- randomness from the last), back to the start at the end.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            int n = Math.Max(2, (int)(vibrato * duration));
            Vector3[] points = new Vector3[n + 1];
            float angle = UnityEngine.Random.Range(0f, 360f);
            for (int i = 1; i < n; i++)
            {
                float s = fadeOut ? strength * (n - i) / n : strength;
                float rad = angle * (float)Math.PI / 180f;
                points[i] = new Vector3((float)Math.Cos(rad) * s, (float)Math.Sin(rad) * s, 0);
                angle += 180 + UnityEngine.Random.Range(-randomness, randomness);
            }
            return new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.localPosition, x => target.localPosition = x,
                Vector3.zero, duration, (a, b, t) =>
                {
                    float f = Math.Clamp(t, 0, 1) * n;
                    int i = Math.Min((int)f, n - 1);
                    return a + Lerp(points[i], points[i + 1], f - i);
                });
        }

        // Sends the tweens of this target back to their start and pauses them.
        public static int DORewind(this Component target, bool includeDelay = true)
        {
            int n = 0;
            foreach (Tween t in DOTween.live.ToArray())
            {
                if (!ReferenceEquals(t.target, target)) continue;
                t.Rewind(includeDelay);
                n++;
            }
            return n;
        }

        // Kills the tweens of this target; with complete, each one with finite loops is first sent to its end.
        public static int DOKill(this Component target, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in DOTween.live.ToArray())
            {
                if (!ReferenceEquals(t.target, target) || t.killed) continue;
                DOTween.Kill(t, complete);
                n++;
            }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t) { s.Insert(s.duration, t, null); return s; }

        public static Sequence Join(this Sequence s, Tween t) { s.Insert(s.lastStart, t, null); return s; }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.Insert(s.duration, null, callback); return s; }

        public static Sequence AppendInterval(this Sequence s, float interval) { s.duration += interval; return s; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.curve = null; return t; }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { t.curve = animCurve; return t; }

        /// <summary>
        /// This changes the loops even after the tween has started, unlike DOTween, which ignores
        /// SetLoops once a tween has started; a count of 0 becomes 1 here as it does in DOTween.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
    }

    public static class DOTweenModuleUI
    {
        internal static Color Lerp(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        internal static TweenerCore<Color, Color, ColorOptions> Make(object target, DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return new TweenerCore<Color, Color, ColorOptions>(target, getter, setter, endValue, duration, Lerp);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Image target, Color endValue, float duration)
        {
            return Make(target, () => target.color, x => target.color = x, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Text target, Color endValue, float duration)
        {
            return Make(target, () => target.color, x => target.color = x, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Outline target, Color endValue, float duration)
        {
            return Make(target, () => target.effectColor, x => target.effectColor = x, endValue, duration);
        }
    }
}
