using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// The audition stage's sounds: the countdown's timeline and go cues, each right or wrong key press
/// and the show time, on two audio sources of its own, as RainbowSound does.
/// </summary>
public class AuditionSound : MonoBehaviour
{
    [SerializeField]
    private AudioClip m_ReadyClip;
    [SerializeField]
    private AudioClip m_GoClip;
    [SerializeField]
    private AudioClip m_RightClip;
    [SerializeField]
    private AudioClip m_WrongClip;
    [SerializeField]
    private AudioClip m_ShowTime;

    private AudioSource mRoundAudio;
    private AudioSource mBeatAudio;

    void Start()
    {
        mRoundAudio = gameObject.AddComponent<AudioSource>();
        mBeatAudio = gameObject.AddComponent<AudioSource>();
    }

    private void OnStartCountDown(TimeLineElement tle)
    {
        MatchCountDown stage = (MatchCountDown)(byte)tle.GetParamByIndex(0);
        if (stage == MatchCountDown.TimeLine)
        {
            mRoundAudio.PlayOneShot(m_ReadyClip);
        }
        else if (stage == MatchCountDown.Go)
        {
            mRoundAudio.PlayOneShot(m_GoClip);
        }
    }

    public void OnBeatDown(bool right)
    {
        AudioClip clip = right ? m_RightClip : m_WrongClip;
        if (clip != null)
        {
            mBeatAudio.PlayOneShot(clip);
        }
    }

    private void OnShowTimeBegin(TimeLineElement tle)
    {
        if (m_ShowTime != null)
        {
            mRoundAudio.PlayOneShot(m_ShowTime);
        }
    }
}
