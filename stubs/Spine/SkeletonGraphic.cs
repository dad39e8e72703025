// Stand-in for Spine's Unity UI component (Spine.Unity.SkeletonGraphic): a UI skeleton whose AnimationState runs in Update.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        // The art, set by the host on the prefab; Instantiate copies the reference.
        public SkeletonData skeletonData;

        // Made from skeletonData per instance, so copies never share playback.
        [NonSerialized] private Skeleton builtSkeleton;
        [NonSerialized] private AnimationState builtState;

        public SkeletonData SkeletonData { get { return skeletonData; } }
        public Skeleton Skeleton { get { Build(); return builtSkeleton; } }
        public AnimationState AnimationState { get { Build(); return builtState; } }

        private void Build()
        {
            if (builtState != null || skeletonData == null) return;
            builtSkeleton = new Skeleton(skeletonData);
            builtState = new AnimationState(new AnimationStateData(skeletonData));
        }

        private void Update()
        {
            if (AnimationState != null) AnimationState.Update(Time.deltaTime);
        }
    }
}
