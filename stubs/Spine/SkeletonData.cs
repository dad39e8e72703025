// Stand-in for Spine's runtime data (Spine.SkeletonData, Animation, Skin, EventData, Event): the host fills it as placeholder art.
using System.Collections.Generic;

namespace Spine
{
    public class SkeletonData
    {
        public List<Animation> Animations { get; set; } = new List<Animation>();
        public List<Skin> Skins { get; set; } = new List<Skin>();
        public Skin DefaultSkin { get; set; }

        // Null when the skeleton has no animation of that name.
        public Animation FindAnimation(string animationName)
        {
            foreach (Animation animation in Animations)
                if (animation.Name == animationName) return animation;
            return null;
        }

        // Null when the skeleton has no skin of that name.
        public Skin FindSkin(string skinName)
        {
            foreach (Skin skin in Skins)
                if (skin.Name == skinName) return skin;
            return null;
        }
    }

    public class Animation
    {
        public string Name { get; }
        public float Duration { get; }
        // Fired by AnimationState when playback passes their Time.
        public List<Event> Events { get; set; } = new List<Event>();

        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }
    }

    public class Skin
    {
        public string Name { get; }

        public Skin(string name)
        {
            Name = name;
        }
    }

    public class EventData
    {
        public string Name { get; }

        public EventData(string name)
        {
            Name = name;
        }
    }

    public class Event
    {
        public float Time { get; }
        public EventData Data { get; }

        public Event(float time, EventData data)
        {
            Time = time;
            Data = data;
        }
    }
}
