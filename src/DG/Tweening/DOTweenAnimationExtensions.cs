/*
 * Adds a Type extension that treats a type as matching a base type when it is that type or derives
 * from it.
 */
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Plugins;
using UnityEngine;
using UnityEngine.Events;

// ReSharper disable CheckNamespace

namespace DG.Tweening
{
    /// <summary>
    /// Extends DOTween with DOTweenAnimation methods
    /// </summary>
    public static class DOTweenAnimationExtensions
    {
        #region Extension Methods

        /// <summary>Returns TRUE if this type is a subclass of the passed type</summary>
        public static bool IsSameOrSubclassOf(this System.Type t, System.Type tBase)
        {
            // IsSubclassOf is false for the type itself, so the equality check covers that case.
            return t.IsSubclassOf(tBase) || t == tBase;
        }

        #endregion
    }
}
