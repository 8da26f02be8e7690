// Stands in for DOTween's core types (DG.Tweening.Core, .Easing, .Plugins.Options): delegates, the
// generic tweener, the easing maths and the hidden component that drives the tweens every frame.
using System;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class ABSSequentiable
    {
        internal ABSSequentiable() { }
    }

    public abstract class ABSAnimationComponent : MonoBehaviour
    {
    }

    // A tweener that moves a value got and set through delegates from its start value (read when
    // it first renders) towards endValue.
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        readonly DOGetter<T1> getter;
        readonly DOSetter<T1> setter;
        readonly T2 endValue;
        readonly Func<T1, T2, float, T1> lerp;
        T1 startValue;
        bool started;

        internal TweenerCore(object target, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T1, T2, float, T1> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            DOTween.Add(this);
        }

        internal override void Render(float from, float to, bool fire)
        {
            if (target is UnityEngine.Object o && o == null) return;
            if (!started) { started = true; startValue = getter(); }
            setter(lerp(startValue, endValue, duration > 0 ? Eased(to / duration) : 1));
        }
    }

    // Runs every live tween by the frame's time; lives on a hidden object kept across scenes.
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Step(Time.deltaTime); }

        void OnDestroy() { DOTween.Detach(this); }
    }
}

namespace DG.Tweening.Core.Easing
{
    internal static class EaseFunctions
    {
        const float Back = 1.70158f, BackInOut = Back * 1.525f;

        internal static float Evaluate(Ease ease, float t)
        {
            float u;
            switch (ease)
            {
                case Ease.InExpo: return t <= 0 ? 0 : MathF.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.OutCubic: u = 1 - t; return 1 - u * u * u;
                case Ease.OutBack: u = t - 1; return u * u * ((Back + 1) * u + Back) + 1;
                case Ease.InOutBack:
                    if (t < 0.5f) { u = 2 * t; return u * u * ((BackInOut + 1) * u - BackInOut) / 2; }
                    u = 2 * t - 2; return (u * u * ((BackInOut + 1) * u + BackInOut) + 2) / 2;
                default: return t;
            }
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct ColorOptions { }
    public struct FloatOptions { }
    public struct VectorOptions { }
    internal struct NoOptions { }
}
