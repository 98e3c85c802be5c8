// Stand-in for the Unity 4 engine's legacy animation (UnityEngine.Animation, AnimationState, AnimationClip):
// clips by name with a length (1 s unless the scene or prefab gives one); the playing states' time moves on by
// Time.deltaTime * speed each frame; a clip that does not loop stops at its end. A clip's local position curves
// (SetCurve) move the transforms they name; nothing else is posed, and nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }
    public enum QueueMode { PlayNow = 2 }

    public class AnimationClip : Object
    {
        /// Seconds; a placeholder clip lasts one second.
        public float length = 1f;
        internal readonly List<(string path, string property, AnimationCurve curve)> curves = new List<(string, string, AnimationCurve)>();
        /// Only the curves of a Transform's "localPosition.x", ".y" or ".z" move anything here.
        public void SetCurve(string relativePath, System.Type type, string propertyName, AnimationCurve curve) { curves.Add((relativePath, propertyName, curve)); }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// Straight between its keys (no tangents); held before the first key and after the last.
    public class AnimationCurve
    {
        readonly Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public float Evaluate(float time)
        {
            int i = System.Array.FindIndex(keys, k => k.time >= time);
            if (i <= 0) return keys[i < 0 ? keys.Length - 1 : 0].value;
            Keyframe a = keys[i - 1], b = keys[i];
            return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
        }
    }

    public class AnimationState
    {
        internal Animation owner;
        WrapMode mode;
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled;
        public float time;
        public float speed = 1f;
        public float length { get { return clip.length; } }
        /// Default follows the Animation's wrapMode (itself Default: play once).
        public WrapMode wrapMode { get { return mode; } set { mode = value; } }
        internal WrapMode Effective { get { WrapMode m = mode != WrapMode.Default ? mode : owner.wrapMode; return m == WrapMode.Default ? WrapMode.Once : m; } }
    }

    /// Plays its default clip by itself (playAutomatically) the first time it is used or advanced.
    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        public bool playAutomatically = true;
        List<AnimationState> states = new List<AnimationState>();
        readonly object token = new object();
        object startedFor;

        /// The states of this copy (Instantiate copies the list, so a clone makes its own states first).
        List<AnimationState> Own()
        {
            if (states.Any(s => !ReferenceEquals(s.owner, this)))
                states = states.Select(s => new AnimationState { owner = this, name = s.name, clip = s.clip, speed = s.speed, wrapMode = s.wrapMode }).ToList();
            return states;
        }
        List<AnimationState> States
        {
            get
            {
                Own();
                if (startedFor != token)
                {
                    startedFor = token;
                    if (playAutomatically && clip != null) State(clip.name).enabled = true;
                }
                return states;
            }
        }

        AnimationState State(string name)
        {
            AnimationState s = states.FirstOrDefault(x => x.name == name);
            if (s == null)
            {
                s = new AnimationState { owner = this, name = name, clip = clip != null && clip.name == name ? clip : new AnimationClip { name = name } };
                states.Add(s);
            }
            return s;
        }

        /// The state of the named clip; a name not yet known becomes a clip of one second.
        public AnimationState this[string name] { get { _ = States; return State(name); } }

        /// Adds a clip under a name (the first one added becomes the default clip when there is none).
        public void AddClip(AnimationClip newClip, string newName)
        {
            Own();
            AnimationState s = State(newName);
            s.clip = newClip;
            if (clip == null) clip = newClip;
        }

        public bool isPlaying { get { return States.Any(s => s.enabled); } }
        public bool IsPlaying(string name) { return States.Any(s => s.enabled && s.name == name); }

        public bool Play() { return clip != null && Play(clip.name); }
        /// Stops the others and plays the named clip on from its current time.
        public bool Play(string animation)
        {
            foreach (AnimationState s in States) if (s.name != animation) { s.enabled = false; s.time = 0; }
            State(animation).enabled = true;
            return true;
        }
        /// Without blending: the same as Play.
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        /// PlayNow: the clip starts over at once.
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
        {
            Play(animation);
            AnimationState s = State(animation);
            s.time = 0;
            return s;
        }
        public void Stop()
        {
            foreach (AnimationState s in States) { s.enabled = false; s.time = 0; }
        }

        public IEnumerator GetEnumerator() { return States.ToList().GetEnumerator(); }

        /// Poses the clip's animated transforms (their local positions) at the given time.
        void Sample(AnimationClip c, float time)
        {
            foreach (var (path, property, curve) in c.curves)
            {
                Transform target = path == "" ? transform : transform.Find(path);
                if (target == null) continue;
                Vector3 p = target.localPosition;
                float v = curve.Evaluate(time);
                if (property == "localPosition.x") p.x = v;
                else if (property == "localPosition.y") p.y = v;
                else if (property == "localPosition.z") p.z = v;
                target.localPosition = p;
            }
        }

        /// Once a frame, after Update and the coroutines: the playing states of active animations move on.
        internal static void Tick(float deltaTime)
        {
            foreach (Animation a in Engine.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Animation>()).ToList())
            {
                if (!a.enabled) continue;
                foreach (AnimationState s in a.States.Where(x => x.enabled).ToList())
                {
                    s.time += deltaTime * s.speed;
                    a.Sample(s.clip, Mathf.Clamp(s.time, 0, s.length));
                    bool ended = s.speed >= 0 ? s.time >= s.length : s.time <= 0;
                    if (ended && s.Effective == WrapMode.Once) { s.enabled = false; s.time = 0; }
                }
            }
        }
    }
}
