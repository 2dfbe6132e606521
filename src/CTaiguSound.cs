/*
 * Plays audio cues for a drum beat match, with countdown and show-time clips on one source and
 * beat and combo clips on another. Both sources are added in Start, so that must run before any
 * handler plays a clip. Beat results arrive through the ITaiguBeatResult interface.
 */
using UnityEngine;

public class CTaiguSound : MonoBehaviour, ITaiguBeatResult
{
    [SerializeField] AudioClip m_ReadyClip;
    [SerializeField] AudioClip m_GoClip;
    [SerializeField] AudioClip[] m_BeatClip;
    [SerializeField] AudioClip[] m_ComboClip;
    [SerializeField] AudioClip m_ShowTime;

    /// <summary>
    /// Round cues and beat cues use separate sources, so each set of PlayOneShot calls stays on its
    /// own source.
    /// </summary>
    AudioSource mRoundAudio;
    AudioSource mBeatAudio;

	// Use this for initialization
	void Start () {
        mRoundAudio = gameObject.AddComponent<AudioSource>();
        mBeatAudio = gameObject.AddComponent<AudioSource>();
    }

    void OnStartCountDown(TimeLineElement tle)
    {
        // The first timeline parameter is cast to byte and then to the countdown enum; only Ready
        // and Go play a clip.
        PrideLor.Client.Common.MatchCountDown msg = (PrideLor.Client.Common.MatchCountDown)(byte)tle.GetParamByIndex(0);
        if (msg == PrideLor.Client.Common.MatchCountDown.Ready)
        {
            mRoundAudio.PlayOneShot( m_ReadyClip);
        }
        else if (msg == PrideLor.Client.Common.MatchCountDown.Go)
        {
            mRoundAudio.PlayOneShot( m_GoClip);
        }
    }

    void OnBeatCombo(int comboCount)
    {
        PrideLor.Client.Common.ContinuousBeatBonus level = CHeartBeatMatch.CalcuTaiguComboStep(comboCount);

        if (level > PrideLor.Client.Common.ContinuousBeatBonus.None)
        {
            // The combo clip index is the bonus level's integer value minus one, so a level whose
            // value is 2 plays m_ComboClip[1].
            int nIndex = (int)level - 1;
            if (m_ComboClip[nIndex] != null)
            {
                mBeatAudio.PlayOneShot( m_ComboClip[nIndex]);
            }
        }
    }

    public void OnBeatResult(PrideLor.Client.Common.BeatResultRank rank, TaiguBallType ballType)
    {
        // A missed beat plays nothing.
        if (rank == PrideLor.Client.Common.BeatResultRank.Miss)
            return;
        // The ball type's integer value indexes m_BeatClip, and a type past the array's end plays
        // no sound.
        if ( m_BeatClip != null && (int)ballType<m_BeatClip.Length  )
        {
            mBeatAudio.PlayOneShot(m_BeatClip[(int)ballType]); 
        }
    }


    void OnShowTimeBegin(TimeLineElement tle)
    {
        if (m_ShowTime != null)
        {
            mRoundAudio.PlayOneShot(m_ShowTime);
        }
    }

}
