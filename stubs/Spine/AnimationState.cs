// Stand-in for Spine's runtime playback (Spine.AnimationState, AnimationStateData, TrackEntry): tracks, queues and events in time, no mixing is drawn.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class AnimationStateData
    {
        public SkeletonData SkeletonData { get; }
        // Kept for the callers; no blending is drawn here, so it does not change timing.
        public float DefaultMix { get; set; }

        public AnimationStateData(SkeletonData skeletonData)
        {
            SkeletonData = skeletonData;
        }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        internal int trackIndex;
        internal bool loop;
        internal float delay;
        // Seconds played since this entry became current.
        internal float trackTime;

        // For a queued entry at the head of its queue: the trackTime of the current entry at which it starts.
        internal float startAt;
    }

    public class AnimationState
    {
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        // Raised when playback passes one of the current animation's events.
        public event TrackEntryEventDelegate Event;

        public AnimationStateData Data { get; }

        private readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
        private readonly Dictionary<int, List<TrackEntry>> queues = new Dictionary<int, List<TrackEntry>>();

        public AnimationState(AnimationStateData data)
        {
            Data = data;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            current.TryGetValue(trackIndex, out entry);
            return entry;
        }

        // Replaces the track's current entry and drops everything queued after it.
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = NewEntry(trackIndex, animationName, loop, 0f);
            current[trackIndex] = entry;
            Queue(trackIndex).Clear();
            return entry;
        }

        // Queues after the track's last entry: it starts when that entry ends (a looping one at the end of
        // its loop) plus the delay. On an empty track it starts at once.
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = NewEntry(trackIndex, animationName, loop, delay);
            if (GetCurrent(trackIndex) == null)
            {
                current[trackIndex] = entry;
                return entry;
            }
            List<TrackEntry> queue = Queue(trackIndex);
            queue.Add(entry);
            if (queue.Count == 1) entry.startAt = StartTime(current[trackIndex], delay);
            return entry;
        }

        public void Update(float delta)
        {
            foreach (int trackIndex in new List<int>(current.Keys))
                UpdateTrack(trackIndex, delta);
        }

        private void UpdateTrack(int trackIndex, float delta)
        {
            TrackEntry entry = current[trackIndex];
            List<TrackEntry> queue = Queue(trackIndex);
            while (true)
            {
                float from = entry.trackTime;
                float to = from + delta;
                TrackEntry next = queue.Count > 0 ? queue[0] : null;
                bool switching = next != null && to >= next.startAt;
                if (switching) to = next.startAt;

                if (!FireEvents(entry, from, to)) return;
                entry.trackTime = to;
                if (!switching) return;

                // The time left over in this frame is played by the next entry.
                delta = from + delta - next.startAt;
                queue.RemoveAt(0);
                current[trackIndex] = next;
                entry = next;
                if (queue.Count > 0) queue[0].startAt = StartTime(entry, queue[0].delay);
            }
        }

        // Where in the previous entry's trackTime a queued entry starts.
        private static float StartTime(TrackEntry previous, float delay)
        {
            float duration = previous.Animation.Duration;
            float time = previous.trackTime;
            if (previous.loop && duration > 0f)
                return Math.Max(1f, (float)Math.Ceiling(time / duration)) * duration + delay;
            // A non-looping entry that already ended counts the delay from now.
            return Math.Max(duration, time) + delay;
        }

        // Raises the events whose time falls in [from, to) of this entry's playback; false when a
        // handler replaced the entry.
        private bool FireEvents(TrackEntry entry, float from, float to)
        {
            Animation animation = entry.Animation;
            float duration = animation.Duration;
            foreach (Event e in new List<Event>(animation.Events))
            {
                if (entry.loop && duration > 0f)
                {
                    // One loop back too, for an event at the very end of the loop before.
                    for (float k = Math.Max(0f, (float)Math.Floor(from / duration) - 1f); k * duration < to; k++)
                    {
                        float at = k * duration + e.Time;
                        if (at >= from && at < to && !Raise(entry, e)) return false;
                    }
                }
                else
                {
                    // An event at the very end still fires once when playback reaches the end.
                    float at = Math.Min(e.Time, duration);
                    bool passed = at >= from && (at < to || (at == duration && to >= duration && from < duration));
                    if (passed && !Raise(entry, e)) return false;
                }
            }
            return true;
        }

        private bool Raise(TrackEntry entry, Event e)
        {
            if (Event != null) Event(entry, e);
            return GetCurrent(entry.trackIndex) == entry;
        }

        private TrackEntry NewEntry(int trackIndex, string animationName, bool loop, float delay)
        {
            Animation animation = Data.SkeletonData.FindAnimation(animationName);
            if (animation == null) throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
            return new TrackEntry { trackIndex = trackIndex, Animation = animation, loop = loop, delay = delay };
        }

        private List<TrackEntry> Queue(int trackIndex)
        {
            List<TrackEntry> queue;
            if (!queues.TryGetValue(trackIndex, out queue))
            {
                queue = new List<TrackEntry>();
                queues[trackIndex] = queue;
            }
            return queue;
        }
    }
}
