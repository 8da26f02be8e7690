// Stands in for DOTween's tween classes (DG.Tweening): Tween, Tweener, Sequence, the callback
// delegate, Ease and LoopType, and the DOTween entry class holding the live tweens.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only seven of DOTween's ease types exist here; DOTween's own Ease has many more, such as the
    /// Sine, Elastic and Bounce families.
    /// </summary>
    public enum Ease { Linear, InExpo, OutExpo, OutQuad, OutCubic, OutBack, InOutBack }

    /// <summary>
    /// DOTween's Incremental loop type, which adds each loop's change onto the last, is absent
    /// here.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    public abstract class Tween : ABSSequentiable
    {
        internal object target;
        internal float duration, delay, delayElapsed, position;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal TweenCallback onComplete, onUpdate;
        internal bool playing = true, backwards, fresh = true, complete, killed, autoKill = true;

        internal float Full { get { return loops < 0 ? (duration > 0 ? float.PositiveInfinity : 0) : duration * loops; } }

        internal float Eased(float t) { return curve != null ? curve.Evaluate(t) : EaseFunctions.Evaluate(ease, t); }

        // Renders the loop-local time 'to', coming from 'from' (-1: the loop has just begun).
        internal abstract void Render(float from, float to, bool fire);

        int LoopOf(float p)
        {
            if (duration <= 0) return 0;
            int l = (int)(p / duration);
            return loops > 0 && l >= loops ? loops - 1 : l;
        }

        bool Mirrored(int loop) { return loopType == LoopType.Yoyo && (loop & 1) == 1; }

        float Local(float p, int loop) { float x = p - loop * duration; return Mirrored(loop) ? duration - x : x; }

        // Moves to position p (loops included, delay excluded); true when this call completes it.
        // fire: run callbacks; inner: also the callbacks inside (nested tweens, sequence callbacks).
        internal bool Goto(float p, bool fire = true, bool inner = true)
        {
            float full = Full;
            p = p < 0 ? 0 : (p > full ? full : p);
            int la = LoopOf(position), lb = LoopOf(p);
            float a = fresh ? -1 : Local(position, la);
            fresh = false;
            position = p;
            for (; la < lb; la++)
            {
                float end = Mirrored(la) ? 0 : duration;
                Render(a, end, fire && inner);
                if (loopType == LoopType.Restart) { Render(duration, 0, false); a = -1; }
                else a = end;
            }
            Render(a, Local(p, lb), fire && inner);
            if (fire && onUpdate != null) onUpdate();
            bool done = p >= full && !complete;
            complete = p >= full;
            if (done && fire && onComplete != null) onComplete();
            return done;
        }

        internal void Rewind(bool includeDelay)
        {
            if (!fresh) Goto(0, false);
            fresh = true;
            complete = false;
            playing = false;
            if (includeDelay) delayElapsed = 0;
        }

        internal void Kill()
        {
            killed = true;
            playing = false;
            DOTween.live.Remove(this);
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            internal float start;
            internal Tween tween;
            internal TweenCallback callback;
            internal float End { get { return tween == null ? start : start + tween.delay + tween.Full; } }
        }

        readonly List<Item> items = new List<Item>();
        internal float lastStart;

        internal Sequence()
        {
            ease = Ease.Linear;
            DOTween.Add(this);
        }

        internal void Insert(float at, Tween t, TweenCallback callback)
        {
            if (t != null)
            {
                DOTween.live.Remove(t);
                if (t.loops < 0) t.loops = 1;
                lastStart = at;
            }
            Item item = new Item { start = at, tween = t, callback = callback };
            int i = items.Count;
            while (i > 0 && items[i - 1].start > at) i--;
            items.Insert(i, item);
            if (item.End > duration) duration = item.End;
        }

        internal override void Render(float from, float to, bool fire)
        {
            float ef = from < 0 ? -1 : (duration > 0 ? duration * Eased(from / duration) : 0);
            float et = duration > 0 ? duration * Eased(to / duration) : 0;
            if (et >= ef)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    Item it = items[i];
                    if (it.tween == null) { if (fire && ef < it.start && it.start <= et) it.callback(); }
                    else if (et >= it.start && ef < it.End) it.tween.Goto(et - it.start - it.tween.delay, fire);
                }
            }
            else
            {
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    Item it = items[i];
                    if (it.tween == null) { if (fire && et < it.start && it.start <= ef) it.callback(); }
                    else if (ef >= it.start && et < it.End) it.tween.Goto(et - it.start - it.tween.delay, fire);
                }
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> live = new List<Tween>();
        static DOTweenComponent driver;

        static DOTween()
        {
            EngineHost.Resetting += Clear;
        }

        public static Sequence Sequence() { return new Sequence(); }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new TweenerCore<int, int, NoOptions>(null, getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * t));
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new TweenerCore<float, float, FloatOptions>(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return new TweenerCore<Vector2, Vector2, VectorOptions>(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3, Vector3, VectorOptions>(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        // Kills every tween; with complete, each one with finite loops is first sent to its end
        // (its own OnComplete fires, the callbacks inside a sequence do not).
        public static int KillAll(bool complete = false)
        {
            Tween[] all = live.ToArray();
            foreach (Tween t in all)
            {
                Kill(t, complete);
            }
            return all.Length;
        }

        // Kills one tween; with complete, one with finite loops is first sent to its end.
        internal static void Kill(Tween t, bool complete)
        {
            if (complete && !t.killed && t.loops >= 0) Safely(t, () => t.Goto(t.Full, true, false));
            t.Kill();
        }

        internal static void Add(Tween t)
        {
            live.Add(t);
            if (driver == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in live.ToArray())
            {
                if (t.killed) continue;
                if (t.target is UnityEngine.Object o && o == null) { t.Kill(); continue; }
                if (!t.playing) continue;
                float d = dt;
                if (!t.backwards && t.delayElapsed < t.delay)
                {
                    t.delayElapsed += d;
                    if (t.delayElapsed < t.delay) continue;
                    d = t.delayElapsed - t.delay;
                    t.delayElapsed = t.delay;
                }
                Safely(t, () =>
                {
                    bool done = t.Goto(t.position + (t.backwards ? -d : d));
                    if (t.killed) return;
                    if (done && t.autoKill) t.Kill();
                    else if (t.backwards ? t.position <= 0 : t.complete) t.playing = false;
                });
            }
        }

        // As the plug-in's safe mode: an error inside a tween is logged and kills that tween.
        static void Safely(Tween t, Action step)
        {
            try { step(); }
            catch (Exception e)
            {
                Debug.LogError(e);
                t.Kill();
            }
        }

        internal static void Detach(DOTweenComponent component)
        {
            if (ReferenceEquals(driver, component)) Clear();
        }

        static void Clear()
        {
            foreach (Tween t in live) { t.killed = true; t.playing = false; }
            live.Clear();
            driver = null;
        }
    }
}
