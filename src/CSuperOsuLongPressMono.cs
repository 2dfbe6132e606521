/*
 * Drives a hold note. A press starts a countdown ring whose fill drains from 1 to 0 over
 * CountDownTime, and holding until it empties, or releasing after that, ends with Perfect. An
 * early release is ranked by the fill that remains, against the current difficulty row, and Bad
 * counts as a failure. Reaching Duration without a press fails the note. A failed note is released
 * to m_MatchAni once the countdown plus CalutWaitTime has passed since the press or the failure.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class CSuperOsuLongPressMono : CSuperOsuOpBaseMono 
{
    [SerializeField]
    private GameObject m_TimeRoot;
    [SerializeField]
    private UISprite m_SpriteTime;
    [SerializeField]
    private UISprite m_SpriteBall;
    [SerializeField]
    private UISprite m_SpriteTimeBg;
    [SerializeField]
    private GameObject m_ObjTimeBg;
    [SerializeField]
    private GameObject[] m_PressEffect;

    /// <summary>
    /// Hold time in Factor units, set through CountDownTime and used as the divisor for the ring
    /// fill.
    /// </summary>
    private float m_fCountDownTime;
    private bool m_bPress;
    /// <summary>
    /// Factor when the press began, or when the note failed unpressed; every countdown check
    /// measures from it.
    /// </summary>
    private float m_bPressFactor;

    private bool m_bStartSetTime = false;

    private bool m_bHasFail = false;

    public float CountDownTime
    {
        get
        {
            return m_fCountDownTime;
        }
        set 
        {
            m_fCountDownTime = value;
        }
    }

    /// <summary>
    /// Resets to the unpressed look: timer hidden, effects off, ring full and sprites in their
    /// normal colors.
    /// </summary>
    public override void ReInitOsuOp(bool bCrazy , float foffset)
    {
        base.ReInitOsuOp( bCrazy , foffset );
        gameObject.SetActive(true);
        m_bHasFail = false;

        m_bStartSetTime = false;

        EndPress();
        SetTime(0);
        InitSprite();
    }

    public override void OnUpdate()
    {
        //monitor end failed
        if ( Factor >= Duration && !m_bPress && !IsEnd )
        {
            // Recording the failure time lets the ring drain and the release timer run from this
            // moment.
            m_bPressFactor = Factor;
            m_bStartSetTime = true;
            FailAndGray();
        }

        if (HasGuide)
        {
            if (!BeginGuide && Factor >= GuideBeginTime )
            {
                BeginGuide = true;
                if (m_Guide != null)
                {
                    m_Guide.BeginGuide();
                }
            }
            if (Factor - m_bPressFactor >= m_fCountDownTime && m_Guide != null)
            {
                m_Guide.gameObject.SetActive(false);
            }
        }

        if ( m_bHasFail && Factor - m_bPressFactor >= m_fCountDownTime + CalutWaitTime() )
        {
            gameObject.SetActive(false);
            if (m_MatchAni != null)
            {
                m_MatchAni.ReleaseOperator(this.gameObject);
                gameObject.SetActive(false);
            }
        }

        //end success
        if ( !IsEnd && m_bPress && Factor - m_bPressFactor >= m_fCountDownTime )
        {
            OnEnd( BeatResultRank.Perfect );
        }

        if (m_bStartSetTime)
        {
            SetTime((Factor - m_bPressFactor) / m_fCountDownTime);
        }
    }

    void SetEffect( bool isShow )
    {
        for (int i = 0; i < m_PressEffect.Length; ++i)
        {
            m_PressEffect[i].SetActive(isShow);            
        }        
    }

    void OnPress( bool isPress )
    {
        if ( isPress )
        {
            if (!IsEnd)
            {
                StartPress();
            }
        }
        else
        {
            if (!IsEnd)  
			{
				if (Factor - m_bPressFactor >= m_fCountDownTime)//end
				{
					OnEnd( BeatResultRank.Perfect );
				}
				else//end faild
				{
					// An early release is ranked by remaining fill; Bad is reported as a final
					// result and grays the note, instead of going through OnEnd.
					BeatResultRank nRank = CalutRankLongPress();
					if (nRank == BeatResultRank.Bad )
					{
						if (m_MatchAni != null)
						{
							m_MatchAni.OnOperatorEnd(this.gameObject, Operator, nRank, true );
						}
						m_bHasFail = true;
						IsEnd = true;

						Gray();
					}
					else
					{
						OnEnd(nRank);
					}
				}
			}
        }
    }
    //按下
    void StartPress()
    {
        m_bPressFactor = Factor;
        m_bPress = true;
        m_bStartSetTime = true;
        m_TimeRoot.SetActive(true);
        SetEffect(true);
    }

    //弹起
    void EndPress()
    {
        m_bPressFactor = 0;
        m_bPress = false;
        m_bStartSetTime = false;
        m_TimeRoot.SetActive(false);
        SetEffect(false);
    }

    /// <summary>
    /// Clamps t to 0..1; the fill shows the time left and the background turns with it, so
    /// countdown 2 with 0.5 elapsed gives t = 0.25, fill 0.75 and 270 degrees.
    /// </summary>
    void SetTime( float t )
    {
        if (m_SpriteTime != null)
        {
            t = Mathf.Clamp01(t);
            m_SpriteTime.fillAmount = 1 - t;
            m_ObjTimeBg.transform.localRotation = Quaternion.Euler(0, 0, 360 * (1f - t));
        }        
    }

    /// <summary>
    /// Lower fill means a longer hold, so each entry in the difficulty row is an upper bound on
    /// time left: with a first entry of 0.1, a release at fill 0.08 is Perfect. Anything above the
    /// third entry is Bad.
    /// </summary>
    BeatResultRank CalutRankLongPress()
    {
        BeatResultRank nRes = BeatResultRank.Bad;
        float nTime = m_SpriteTime.fillAmount;
        if (nTime <= OverallDifficulty[s_nDifficultyLevel, 0])
        {
            nRes = BeatResultRank.Perfect;
        }
        else if (nTime <= OverallDifficulty[s_nDifficultyLevel, 1])
        {
            nRes = BeatResultRank.Cool;
        }
        else if (nTime <= OverallDifficulty[s_nDifficultyLevel, 2])
        {
            nRes = BeatResultRank.Good;
        }
        return nRes;
    }

    /// <summary>
    /// Runs once: marks the note failed, reports Miss as final and grays it.
    /// </summary>
    void FailAndGray()
    {
        if ( IsEnd ) 
            return;
        IsEnd = true;
        m_bHasFail = true;
        if (m_MatchAni != null)
        {
            m_MatchAni.OnOperatorEnd(this.gameObject, Operator, BeatResultRank.Miss, true);
        }
        Gray();
        
    }

    /// <summary>
    /// Keeps the timer visible in gray while the press effects, ball effect and ring are hidden.
    /// </summary>
    void Gray()
    {
        m_TimeRoot.SetActive(true);
        SetEffect(false);
        m_BallEffect.SetActive(false);
        m_Ring.gameObject.SetActive(false);
        m_SpriteBall.spriteName = "cj_lv_hui";
        m_SpriteTime.spriteName = "cj_lv_time_huise";
        m_SpriteTimeBg.spriteName = "cj_lv_time_q_hui";
    }

    void InitSprite()
    {
        m_SpriteBall.spriteName = "cj_lv";
        m_SpriteTime.spriteName = "cj_lv_time";
        m_SpriteTimeBg.spriteName = "cj_lv_time_q";
    }
}
