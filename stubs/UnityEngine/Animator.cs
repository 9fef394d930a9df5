// Stand-in for the Unity engine's Animator and animation assets (UnityEngine): parameters and clip overrides, no playback.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController m_Controller;
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();

        public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; } }

        /// <summary>A stable hash of the parameter name (FNV-1a).</summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        public void SetBool(int id, bool value) { bools[id] = value; }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public bool GetBool(int id) { return bools.TryGetValue(id, out bool v) && v; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
    }

    public class RuntimeAnimatorController : Object
    {
        AnimationClip[] clips = new AnimationClip[0];

        /// <summary>Settable so the host can give a controller its clips.</summary>
        public virtual AnimationClip[] animationClips { get { return clips; } set { clips = value; } }
    }

    /// <summary>Wraps a controller and replaces its clips by original clip name.</summary>
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        RuntimeAnimatorController controller;
        readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set { controller = value; overrides.Clear(); }
        }

        AnimationClip[] Originals { get { return controller == null ? new AnimationClip[0] : controller.animationClips; } }

        AnimationClip Override(AnimationClip original) { return overrides.TryGetValue(original.name, out AnimationClip o) ? o : null; }

        /// <summary>The override of the original clip of that name, else the original; setting it with no such original does nothing.</summary>
        public AnimationClip this[string name]
        {
            get { AnimationClip c = Originals.FirstOrDefault(o => o.name == name); return c == null ? null : Override(c) ?? c; }
            set { if (Originals.Any(o => o.name == name)) overrides[name] = value; }
        }

        public AnimationClipPair[] clips
        {
            get { return Originals.Select(c => new AnimationClipPair { originalClip = c, overrideClip = Override(c) }).ToArray(); }
        }

        public override AnimationClip[] animationClips { get { return Originals.Select(c => Override(c) ?? c).ToArray(); } }
    }

    public class AnimationClip : Object { }

    public class AnimationClipPair
    {
        public AnimationClip originalClip;
        public AnimationClip overrideClip;
    }
}
