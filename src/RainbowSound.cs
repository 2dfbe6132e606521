/*
 * Plays match sounds on two audio sources created in Start: one for countdown and show-time cues,
 * one for beat results and combo levels. The countdown and show-time handlers take a
 * TimeLineElement. OnBeatCombo reuses RainbowMatch.CalcComboBonus, so a combo clip plays only when
 * the bonus level changes.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class RainbowSound : MonoBehaviour
{
    [SerializeField]
    private AudioClip m_ReadyClip;
    [SerializeField]
    private AudioClip m_GoClip;
    [SerializeField]
    private AudioClip[] m_BeatClip;
    [SerializeField]
    private AudioClip[] m_ComboClip;
    [SerializeField]
    private AudioClip m_ShowTime;

    private AudioSource mRoundAudio;
    private AudioSource mBeatAudio;
    private ContinuousBeatBonus m_BeatBouns = ContinuousBeatBonus.None;

    void Start()
    {
        mRoundAudio = this.gameObject.AddComponent<AudioSource>();
        mBeatAudio = this.gameObject.AddComponent<AudioSource>();
    }

    private void OnStartCountDown(TimeLineElement tle)
    {
        // The first timeline parameter is the countdown stage; for this cast it must be stored as
        // a byte or a byte-based enum. Any other stage plays nothing.
        MatchCountDown stage = (MatchCountDown)(byte)tle.GetParamByIndex(0);
        if (stage == MatchCountDown.Ready)
        {
            mRoundAudio.PlayOneShot(m_ReadyClip);
        }
        else if (stage == MatchCountDown.Go)
        {
            mRoundAudio.PlayOneShot(m_GoClip);
        }
    }

    /// <summary>
    /// The clip index is the level's numeric value minus one; levels beyond the array, or null
    /// entries, stay silent. The level is remembered even when no clip plays, and None never
    /// overwrites it, so falling back and regaining the same level plays nothing again.
    /// </summary>
    private void OnBeatCombo(int comboCount)
    {
        ContinuousBeatBonus bous = RainbowMatch.CalcComboBonus(comboCount);
        if (bous > ContinuousBeatBonus.None && m_BeatBouns != bous)
        {
            m_BeatBouns = bous;

            int n = (byte)bous - 1;
            if (n < m_ComboClip.Length)
            {
                if (m_ComboClip[n] != null)
                {
                    mBeatAudio.PlayOneShot(m_ComboClip[n]);
                }
            }
        }
    }

    /// <summary>
    /// Needs at least four beat clips: index 3 for a miss, 0 for single-colour balls, 1 for the
    /// two-colour mixes, and 2 for every other type.
    /// </summary>
    public void OnBeatResult(BeatResultRank rank, RainbowBallType ballType)
    {
        if (rank == BeatResultRank.Miss)
        {
            mBeatAudio.PlayOneShot(m_BeatClip[3]);
        }
        else if (ballType == RainbowBallType.Red || ballType == RainbowBallType.Yellow ||
                 ballType == RainbowBallType.Blue)
        {
            mBeatAudio.PlayOneShot(m_BeatClip[0]);
        }
        else if (ballType == RainbowBallType.RB || ballType == RainbowBallType.RY ||
                 ballType == RainbowBallType.YB)
        {
            mBeatAudio.PlayOneShot(m_BeatClip[1]);
        }
        else
        {
            mBeatAudio.PlayOneShot(m_BeatClip[2]);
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
