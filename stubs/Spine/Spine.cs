// Stand-in for the Spine animation runtime (Spine and Spine.Unity): nothing is drawn or posed.
// A SkeletonAnimation's AnimationState keeps the clip set on each track by name; every clip
// lasts 1 second. The Skeleton keeps its flip.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        internal string name;
        internal float duration;

        public float Duration { get { return duration; } }
    }

    public class TrackEntry
    {
        internal Animation animation;

        public Animation Animation { get { return animation; } }

        public float AttachmentThreshold { get; set; }

        public float MixDuration { get; set; }
    }

    public class AnimationState
    {
        internal Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return tracks[trackIndex] = new TrackEntry { animation = new Animation { name = animationName, duration = 1 } };
        }

        // Nothing plays on the track afterwards (the delay and the mix are not timed here).
        public TrackEntry AddEmptyAnimation(int trackIndex, float mixDuration, float delay)
        {
            return tracks[trackIndex] = new TrackEntry { animation = new Animation { name = null }, MixDuration = mixDuration };
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return tracks.TryGetValue(trackIndex, out TrackEntry entry) ? entry : null;
        }
    }

    public class Skeleton
    {
        internal bool flipX;

        public bool FlipX { get { return flipX; } set { flipX = value; } }
    }
}

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineEvent : Attribute
    {
    }

    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        [NonSerialized] public AnimationState state = new AnimationState();
        [NonSerialized] public Skeleton skeleton = new Skeleton();

        public AnimationState AnimationState { get { return state; } }

        public void ClearState() { state.tracks.Clear(); }

        public Skeleton Skeleton { get { return skeleton; } }

        public string AnimationName { get { return state.GetCurrent(0)?.animation.name; } }
    }
}
