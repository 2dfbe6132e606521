using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends an animation's events, by clip, to a target object. An event is sent once each time its
/// clip plays past the event's time.
/// </summary>
public class CAniEventNoticer : MonoBehaviour
{
    private class ClipEvent
    {
        public string m_ClipName;
        public AnimationEvent m_Event;
        public bool m_Sent;
    }

    private Animation m_Ani;
    private GameObject m_Target;
    private List<ClipEvent> m_Events = new List<ClipEvent>();

    /// <summary>
    /// False when there is no animation to watch.
    /// </summary>
    public bool Bind(Animation ani, GameObject target)
    {
        m_Ani = ani;
        m_Target = target;
        return m_Ani != null;
    }

    public void AddAniEvent(string clipName, AnimationEvent animEvent)
    {
        ClipEvent clipEvent = new ClipEvent();
        clipEvent.m_ClipName = clipName;
        clipEvent.m_Event = animEvent;
        m_Events.Add(clipEvent);
    }

    private void Update()
    {
        if (m_Ani == null || m_Target == null)
        {
            return;
        }
        foreach (ClipEvent clipEvent in m_Events)
        {
            AnimationState state = m_Ani[clipEvent.m_ClipName];
            bool playing = state != null && m_Ani.IsPlaying(clipEvent.m_ClipName);
            if (!playing || state.time < clipEvent.m_Event.time)
            {
                clipEvent.m_Sent = false;
            }
            else if (!clipEvent.m_Sent)
            {
                clipEvent.m_Sent = true;
                m_Target.SendMessage(clipEvent.m_Event.functionName, clipEvent.m_Event.messageOptions);
            }
        }
    }
}
