// Stand-in for Spine's Unity component (Spine.Unity.SkeletonAnimation): a world-space skeleton whose AnimationState runs in Update.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        // The art, set by the host on the prefab; Instantiate copies the reference.
        public SkeletonData skeletonData;

        // Made from skeletonData per instance, so copies never share playback.
        [NonSerialized] private Skeleton builtSkeleton;
        [NonSerialized] private AnimationState builtState;

        public Skeleton skeleton { get { Build(); return builtSkeleton; } }
        public Skeleton Skeleton { get { return skeleton; } }
        public AnimationState state { get { Build(); return builtState; } }
        public AnimationState AnimationState { get { return state; } }

        private void Build()
        {
            if (builtState != null || skeletonData == null) return;
            builtSkeleton = new Skeleton(skeletonData);
            builtState = new AnimationState(new AnimationStateData(skeletonData));
        }

        private void Update()
        {
            if (state != null) state.Update(Time.deltaTime);
        }
    }
}
