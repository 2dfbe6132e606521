// Stand-in for the Unity engine: Animation, AnimationState, AnimationClip and AnimationEvent.
// A state plays on game time for its clip's length (for ever when it loops or clamps); no pose
// is computed.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        /// <summary>
        /// A settable field here; Unity's AnimationClip.length is read-only and comes from the
        /// clip's contents.
        /// </summary>
        public float length;
        public float frameRate = 30f;
        public WrapMode wrapMode;
    }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public SendMessageOptions messageOptions;
    }

    public sealed class AnimationState
    {
        internal AnimationClip m_Clip;
        internal bool m_Playing;
        private float m_Time;
        private float m_Since;
        public string name;
        public float speed = 1f;
        public float weight;
        public int layer;
        public bool enabled;
        public WrapMode wrapMode;

        public AnimationClip clip
        {
            get { return m_Clip; }
        }

        public float length
        {
            get { return m_Clip == null ? 0f : m_Clip.length; }
        }

        public float time
        {
            get { return m_Playing && enabled ? m_Time + (Time.time - m_Since) * speed : m_Time; }
            set
            {
                m_Time = value;
                m_Since = Time.time;
            }
        }

        public float normalizedTime
        {
            get { return length == 0f ? 0f : time / length; }
            set { time = value * length; }
        }

        internal bool Running
        {
            get { return m_Playing && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.ClampForever || time < length); }
        }

        internal AnimationState Copy()
        {
            return (AnimationState)MemberwiseClone();
        }

        internal void Start()
        {
            time = 0f;
            enabled = true;
            weight = 1f;
            m_Playing = true;
        }

        internal void Stop()
        {
            m_Playing = false;
            enabled = false;
            time = 0f;
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> m_States = new List<AnimationState>();
        public AnimationClip clip;
        /// <summary>
        /// Never read here; Unity plays the default clip on start when this is set.
        /// </summary>
        public bool playAutomatically = true;
        public WrapMode wrapMode;

        internal override void AfterClone()
        {
            m_States = m_States.ConvertAll(s => s.Copy());
        }

        public AnimationState this[string name]
        {
            get { return m_States.Find(s => s.name == name); }
        }

        public IEnumerator GetEnumerator()
        {
            return new List<AnimationState>(m_States).GetEnumerator();
        }

        public bool isPlaying
        {
            get { return m_States.Exists(s => s.Running); }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.Running;
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = this[name];
            return s == null ? null : s.clip;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            AnimationState s = new AnimationState();
            s.name = newName;
            s.m_Clip = clip;
            s.wrapMode = clip.wrapMode != 0 ? clip.wrapMode : wrapMode;
            m_States.Add(s);
        }

        /// <summary>The frame range only trims poses, which are not kept here.</summary>
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame)
        {
            AddClip(clip, newName);
        }

        public void RemoveClip(string clipName)
        {
            m_States.RemoveAll(s => s.name == clipName);
        }

        public void RemoveClip(AnimationClip clip)
        {
            m_States.RemoveAll(s => s.clip == clip);
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(PlayMode mode)
        {
            return clip != null && Play(clip.name, mode);
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                return false;
            }
            foreach (AnimationState s in m_States)
            {
                if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer))
                {
                    s.Stop();
                }
            }
            // Start always rewinds the state here, while Unity's Play does not rewind a state that
            // is already playing.
            state.Start();
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation, PlayMode.StopSameLayer);
        }

        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            // The fade length is ignored, and the target plays at full weight at once; Unity fades
            // the weights over that time.
            Play(animation, mode);
        }

        public AnimationState CrossFadeQueued(string animation)
        {
            // No poses are blended here, so a queued fade starts the state at once.
            Play(animation, PlayMode.StopSameLayer);
            // Returns the named state itself, while Unity returns a temporary copy made for the
            // queue.
            return this[animation];
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode)
        {
            Play(animation, mode);
            return this[animation];
        }

        public void Blend(string animation, float targetWeight)
        {
            AnimationState state = this[animation];
            if (state != null && !state.m_Playing)
            {
                state.Start();
            }
            if (state != null)
            {
                state.weight = targetWeight;
            }
        }

        public void Stop()
        {
            foreach (AnimationState s in m_States)
            {
                s.Stop();
            }
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null)
            {
                s.Stop();
            }
        }

        public void Rewind()
        {
            foreach (AnimationState s in m_States)
            {
                s.time = 0f;
            }
        }

        public void Rewind(string name)
        {
            AnimationState s = this[name];
            if (s != null)
            {
                s.time = 0f;
            }
        }

        /// <summary>
        /// An empty body here; Unity's Sample applies the current pose of every enabled state.
        /// </summary>
        public void Sample()
        {
        }
    }
}
