// Stand-in for NGUI's UITweener: the base of the tweens. Once enabled it waits delay seconds, then
// moves its factor from 0 to 1 (or back, when played in reverse) over duration seconds of the
// engine's frames, calling OnUpdate at each step; at the end it turns itself off and calls
// onFinished and callWhenFinished on eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public delegate void OnFinished(UITweener tween);

    public float duration = 1f;
    public float delay;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public OnFinished onFinished;
    private float m_Factor;
    private float m_Direction = 1f;
    private float m_Waited;

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.duration = duration;
        comp.m_Direction = 1f;
        comp.Reset();
        comp.enabled = true;
        return comp;
    }

    public void Play(bool forward)
    {
        m_Direction = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Back to the start of the way it plays: factor 0 forward, 1 in reverse.</summary>
    public void Reset()
    {
        m_Factor = m_Direction > 0f ? 0f : 1f;
        m_Waited = 0f;
    }

    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(Mathf.Clamp01(factor), isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    private void Update()
    {
        float dt = Time.deltaTime;
        if (m_Waited < delay)
        {
            m_Waited += dt;
            return;
        }
        m_Factor += duration > 0f ? m_Direction * dt / duration : m_Direction;
        bool finished = m_Direction > 0f ? m_Factor >= 1f : m_Factor <= 0f;
        m_Factor = Mathf.Clamp01(m_Factor);
        Sample(m_Factor, finished);
        if (!finished)
        {
            return;
        }
        enabled = false;
        if (onFinished != null)
        {
            onFinished(this);
        }
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
        {
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
    }
}
