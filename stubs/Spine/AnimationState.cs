// Stands in for the Spine runtime (spine-csharp): tracks of animation entries with their events.
// Skeleton data is a blank placeholder, so every animation lasts PlaceholderDuration seconds and
// carries no user events.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public float duration;
        internal readonly string name;

        internal Animation(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }
    }

    public class EventData
    {
        public string name;
    }

    public class Event
    {
        public EventData data;
    }

    public class Skeleton
    {
    }

    public class TrackEntry
    {
        public Animation animation;
        internal bool loop;
        internal float delay, trackTime;
        internal TrackEntry next;

        public bool IsComplete { get { return trackTime >= animation.duration; } }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Spine.Event e);

        internal const float PlaceholderDuration = 1f;

        public event TrackEntryDelegate Complete, End;
        public event TrackEntryEventDelegate Event;

        public float TimeScale { get; set; } = 1;

        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        // Replaces the track's entry (and drops its queue); the old entry ends.
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            TrackEntry entry = New(animationName, loop);
            Begin(trackIndex, entry);
            return entry;
        }

        // Queues an entry that starts when the previous one has played 'delay' seconds; a delay of
        // 0 or less counts from the previous one's end. On an empty track it starts after 'delay'.
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last = GetCurrent(trackIndex);
            while (last != null && last.next != null) last = last.next;
            TrackEntry entry = New(animationName, loop);
            if (last == null)
            {
                while (tracks.Count <= trackIndex) tracks.Add(null);
                entry.trackTime = -System.Math.Max(0, delay);
                Begin(trackIndex, entry);
            }
            else
            {
                entry.delay = delay <= 0 ? delay + last.animation.duration : delay;
                last.next = entry;
            }
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        // Advances every track: Complete at the end of each pass, then a queued entry whose time
        // has come takes over.
        internal void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null) continue;
                float before = entry.trackTime, d = entry.animation.duration;
                entry.trackTime += delta;
                bool completed = entry.loop
                    ? entry.trackTime >= d && (int)(entry.trackTime / d) > (int)(System.Math.Max(0, before) / d)
                    : before < d && entry.trackTime >= d;
                if (completed && Complete != null) Complete(entry);
                if (tracks[i] != entry) continue;
                TrackEntry next = entry.next;
                if (next != null && entry.trackTime >= next.delay)
                {
                    next.trackTime = entry.trackTime - next.delay;
                    Begin(i, next);
                }
            }
        }

        static TrackEntry New(string animationName, bool loop)
        {
            return new TrackEntry { animation = new Animation(animationName, PlaceholderDuration), loop = loop };
        }

        void Begin(int trackIndex, TrackEntry entry)
        {
            TrackEntry old = tracks[trackIndex];
            tracks[trackIndex] = entry;
            if (old != null && End != null) End(old);
        }
    }
}
