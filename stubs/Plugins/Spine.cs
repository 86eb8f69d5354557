// Stand-in of Spine's runtime for Unity (Spine, Spine.Unity): skeleton animations with no renderer;
// the animation state only records which animation each track plays.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public int TrackIndex;
        public string AnimationName;
        public bool Loop;
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { TrackIndex = trackIndex, AnimationName = animationName, Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }
    }
}

namespace Spine.Unity
{
    // Marks a string field as a Spine animation name (an inspector drop-down in Unity).
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute
    {
    }

    // The exported skeleton data (an asset); holds no data here.
    public class SkeletonDataAsset : UnityEngine.Object
    {
        // Drops the cached skeleton data so that it is read again.
        public void Clear()
        {
        }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        Spine.AnimationState _state;

        public SkeletonDataAsset SkeletonDataAsset
        {
            get { return skeletonDataAsset; }
        }

        public Spine.AnimationState state
        {
            get
            {
                if (_state == null)
                    _state = new Spine.AnimationState();
                return _state;
            }
        }

        public Spine.AnimationState AnimationState
        {
            get { return state; }
        }

        // Builds the skeleton from skeletonDataAsset; overwrite starts a fresh animation state.
        public void Initialize(bool overwrite)
        {
            if (overwrite || _state == null)
                _state = new Spine.AnimationState();
        }
    }
}
