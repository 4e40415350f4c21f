// Stand-in for UnityEngine.Animator and Animation (Unity engine, not available here): parameters are set
// and read back; no clip plays, so an animation event is called by whoever plays the clip.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;
        public int layerCount { get { return 1; } }
        public void SetLayerWeight(int layerIndex, float weight) { }

        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public bool GetBool(string name) { return m_Parameters.TryGetValue(name, out var v) && v is bool b && b; }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
        public float GetFloat(string name) { return m_Parameters.TryGetValue(name, out var v) && v is float f ? f : 0f; }
    }

    public struct AnimatorStateInfo { }

    public sealed class Animation : Behaviour
    {
        string m_Playing;
        /// <summary>
        /// Always returns true, even for a clip name that was never added; Unity returns false when
        /// it has no such clip.
        /// </summary>
        public bool Play(string animation) { m_Playing = animation; return true; }
        public void CrossFade(string animation) { m_Playing = animation; }
        public void Stop() { m_Playing = null; }
        public bool IsPlaying(string name) { return m_Playing == name; }

        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        public AnimationState this[string name]
        {
            // An unknown name gets a new state here; Unity returns null for it.
            get { AnimationState s; if (!m_States.TryGetValue(name, out s)) m_States[name] = s = new AnimationState(); return s; }
        }
    }

    public sealed class AnimationState
    {
        public float speed = 1f;
    }
}
