// Stand-in for the Spine runtime (Spine, Spine.Unity): no skeleton is drawn. It keeps the animation that
// was set, the ones queued after it and the attachments, so that a run can read them.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public string name;
    }

    public class AnimationState
    {
        public TrackEntry current;
        public readonly List<TrackEntry> queued = new List<TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            queued.Clear();
            return current = new TrackEntry { name = animationName };
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = new TrackEntry { name = animationName };
            if (current == null) current = entry;
            else queued.Add(entry);
            return entry;
        }
    }

    public class Skeleton
    {
        public readonly Dictionary<string, string> attachments = new Dictionary<string, string>();
        public void SetAttachment(string slotName, string attachmentName) { attachments[slotName] = attachmentName; }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public AnimationState state;
        public Skeleton skeleton;
        public bool valid;

        void Awake() { Initialize(false); }

        public void Initialize(bool overwrite)
        {
            if (valid && !overwrite) return;
            state = new AnimationState();
            skeleton = new Skeleton();
            valid = true;
        }
    }
}
