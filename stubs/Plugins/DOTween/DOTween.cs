// Stand-in for DOTween (DG.Tweening): DOTween.To moves a value from what its getter gives to an
// end value over the engine's frames, calling the OnUpdate callback after each step and the
// OnComplete callback at the end. A hidden "[DOTween]" object runs the tweens.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T value);
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> s_Tweens = new List<Tweener>();
        private static DOTweenComponent s_Runner;

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            if (s_Runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<DOTweenComponent>();
            }
            Tweener tween = new Tweener(getter, setter, endValue, duration);
            s_Tweens.Add(tween);
            return tween;
        }
    }

    public class Tweener
    {
        private readonly DOGetter<Vector3> m_Getter;
        private readonly DOSetter<Vector3> m_Setter;
        private readonly Vector3 m_End;
        private readonly float m_Duration;
        private Vector3 m_Start;
        private float m_Elapsed = -1f;
        private TweenCallback m_OnComplete;
        private TweenCallback m_OnUpdate;

        internal Tweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            m_Getter = getter;
            m_Setter = setter;
            m_End = endValue;
            m_Duration = duration;
        }

        /// <summary>Linear, the only ease in use, is the plain interpolation that Step does.</summary>
        public Tweener SetEase(Ease ease)
        {
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            m_OnComplete = action;
            return this;
        }

        public Tweener OnUpdate(TweenCallback action)
        {
            m_OnUpdate = action;
            return this;
        }

        /// <summary>One frame; the start value is read on the first. True once the tween is over.</summary>
        internal bool Step(float deltaTime)
        {
            if (m_Elapsed < 0f)
            {
                m_Start = m_Getter();
                m_Elapsed = 0f;
            }
            m_Elapsed += deltaTime;
            float t = m_Duration > 0f ? Mathf.Clamp01(m_Elapsed / m_Duration) : 1f;
            m_Setter(Vector3.Lerp(m_Start, m_End, t));
            if (m_OnUpdate != null)
            {
                m_OnUpdate();
            }
            if (t < 1f)
            {
                return false;
            }
            if (m_OnComplete != null)
            {
                m_OnComplete();
            }
            return true;
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            foreach (Tweener tween in DOTween.s_Tweens.ToArray())
            {
                if (tween.Step(Time.deltaTime))
                {
                    DOTween.s_Tweens.Remove(tween);
                }
            }
        }
    }
}
