// Stands in for the Spine Unity runtime (Spine.Unity): the skeleton components, which advance
// their AnimationState in their own Update, and the inspector attributes.
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        AnimationState state;

        public AnimationState AnimationState { get { return state ?? (state = new AnimationState()); } }

        void Update()
        {
            if (state != null) state.Update(Time.deltaTime);
        }
    }

    public class SkeletonGraphic : MaskableGraphic
    {
        public bool freeze;
        public float timeScale = 1;

        AnimationState state;
        Skeleton skeleton;

        public AnimationState AnimationState { get { return state ?? (state = new AnimationState()); } }

        public Skeleton Skeleton
        {
            get { return skeleton ?? (skeleton = new Skeleton()); }
            set { skeleton = value; }
        }

        void Update()
        {
            if (!freeze && state != null) state.Update(Time.deltaTime * timeScale);
        }
    }

    public abstract class SpineAttributeBase : PropertyAttribute
    {
    }

    public class SpineAnimation : SpineAttributeBase
    {
        /// <summary>
        /// Every argument is dropped here; the Spine runtime keeps them on the attribute for its
        /// inspector drawer to read.
        /// </summary>
        public SpineAnimation(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false)
        {
        }
    }

    public class SpineEvent : SpineAttributeBase
    {
        public SpineEvent(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false, bool audioOnly = false)
        {
        }
    }
}
