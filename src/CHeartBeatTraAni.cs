using UnityEngine;

/// <summary>
/// The traditional section's timeline of the heart beat stage, whose speed CHeartBeatMatch sets and
/// which it steps each frame. The line runs from its begin to its end on the match clock and wraps
/// back to the begin, the clock then following the song again; OnAdjustSpeed events set a new
/// speed.
/// </summary>
public class CHeartBeatTraAni : MonoBehaviour
{
    [SerializeField]
    private CHeartBeatMatch m_Match;

    [SerializeField]
    private Transform m_TimeLine;

    [SerializeField]
    private Transform m_TimeLineBegin;

    [SerializeField]
    private Transform m_TimeLineEnd;

    private float mTimeLineSpeed;

    public float TimeLineSpeed
    {
        set { mTimeLineSpeed = value; }
    }

    public void OnUpdate()
    {
        Vector3 pos = m_TimeLine.position;
        pos.x += m_Match.DeltaTime * mTimeLineSpeed;
        if (pos.x > m_TimeLineEnd.position.x)
        {
            pos.x -= m_TimeLineEnd.position.x;
            pos.x += m_TimeLineBegin.position.x;
            m_Match.AdjustTimeFromAudioSourceTimeNextFrame();
        }
        m_TimeLine.position = pos;
    }

    private void OnAdjustSpeed(TimeLineElement tle)
    {
        mTimeLineSpeed = (float)tle.GetParamByIndex(0);
    }
}
