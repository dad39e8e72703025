// Stand-in for Spine's runtime skeleton (Spine.Skeleton): flips and the current skin, no bones or slots are drawn.
using System;

namespace Spine
{
    public class Skeleton
    {
        public SkeletonData Data { get; }
        public bool FlipX { get; set; }
        public bool FlipY { get; set; }
        public Skin Skin { get; private set; }

        public Skeleton(SkeletonData data)
        {
            Data = data;
            Skin = data.DefaultSkin;
        }

        // An unknown skin name is an error, as in Spine; FindSkin is the way to ask first.
        public void SetSkin(string skinName)
        {
            Skin skin = Data.FindSkin(skinName);
            if (skin == null) throw new ArgumentException("Skin not found: " + skinName, nameof(skinName));
            SetSkin(skin);
        }

        public void SetSkin(Skin newSkin)
        {
            Skin = newSkin;
        }

        // Nothing to reset: this stand-in keeps no slots or attachments.
        public void SetSlotsToSetupPose()
        {
        }
    }
}
