// Stand-in for Unity's Animator and legacy Animation: a current state by name that runs through placeholder clips
// (name, length, loop, optional next state) and sends their animation events to the object's scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Stand-in-only: a placeholder clip, since clips are art. A state without a clip just keeps its name.
    [Serializable]
    public class AnimatorClip
    {
        public string name;
        public float length = 1;
        public bool loop;
        public string next;
        public List<AnimationEvent> events = new List<AnimationEvent>();
    }

    [Serializable]
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
        public float floatParameter;
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        public List<AnimatorClip> clips = new List<AnimatorClip>();
        public string defaultState;
        [SerializeField] float m_Speed = 1;
        string state;
        float stateTime;
        bool fresh = true;
        int version;

        public float speed { get => m_Speed; set => m_Speed = value; }
        string State => state ??= DefaultState;
        string DefaultState => !string.IsNullOrEmpty(defaultState) ? defaultState : clips.Count > 0 ? clips[0].name : "";
        AnimatorClip Clip => clips.Find(c => c.name == State);

        public void Play(string stateName) => Play(stateName, -1);
        public void Play(string stateName, int layer) { state = stateName; stateTime = 0; fresh = true; version++; }
        /// <summary>
        /// The switch is instant and the transition length is ignored, whereas Unity blends the two
        /// states over that time.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName);
        /// <summary>
        /// This jumps straight to the state with the trigger's name, whereas Unity sets a trigger
        /// parameter that the controller's transitions consume.
        /// </summary>
        public void SetTrigger(string name) => Play(name);
        public void Rebind() => Play(DefaultState);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(State);

        internal static void UpdateAll(float dt)
        {
            foreach (Component c in EngineHost.comps.ToArray())
                if (c is Animator a && a.enabled && !a.destroyed && a.gameObject.activeInHierarchy) a.Advance(dt * a.m_Speed);
        }

        void Advance(float d)
        {
            AnimatorClip clip = Clip;
            float prev = stateTime, cur = stateTime + d;
            bool first = fresh;
            fresh = false;
            if (clip == null || d <= 0 && !first) { stateTime = cur; return; }
            float len = clip.length;
            if (!clip.loop) cur = Mathf.Min(cur, len);
            int v = version;
            for (float start = len > 0 && clip.loop ? Mathf.Floor(prev / len) * len : 0; start <= cur; start += len)
            {
                foreach (AnimationEvent e in clip.events.ToArray())
                {
                    float t = start + e.time;
                    if ((t > prev || first && t == prev) && t <= cur && Fire(e) && v != version) return;
                }
                if (len <= 0 || !clip.loop) break;
            }
            stateTime = cur;
            if (!clip.loop && cur >= len && !string.IsNullOrEmpty(clip.next)) Play(clip.next);
        }

        // Sends the event to the object's scripts with the parameter the receiving method takes.
        bool Fire(AnimationEvent e)
        {
            bool any = Messages.Send(gameObject, e.functionName, null, t =>
                t == typeof(string) ? e.stringParameter : t == typeof(float) ? e.floatParameter : t == typeof(AnimationEvent) ? e : null);
            if (!any) Debug.LogError("Animation event " + e.functionName + " on " + name + " found no method to call.");
            return true;
        }
    }

    public class AnimationState
    {
        public float speed { get; set; } = 1;
    }

    public class Animation : Behaviour
    {
        public List<AnimatorClip> clips = new List<AnimatorClip>();
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public bool isPlaying { get; private set; }

        public AnimationState this[string name]
        {
            get
            {
                if (states.TryGetValue(name, out AnimationState s)) return s;
                return clips.Exists(c => c.name == name) ? states[name] = new AnimationState() : null;
            }
        }
        /// <summary>
        /// Only a flag is set: no clip advances or ends, so isPlaying stays true until Stop, unlike
        /// Unity, where it turns false when a non-looping clip finishes.
        /// </summary>
        public bool Play() => isPlaying = clips.Count > 0;
        public void Stop() { isPlaying = false; }
    }
}
