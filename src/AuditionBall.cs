/*
 * One arrow ball on the timeline bar. It keeps two types: its real type, which picks its pool, and
 * a mask type, which Handle compares with the pressed key. It shows either its normal or its super
 * sprite, and it passes press, reset and effect requests to its view component when one is set.
 * IsKeyBall and RoundIndex are stored for callers. RecycleDrumBall clears IsKeyBall.
 */
using UnityEngine;

public class AuditionBall : MonoBehaviour {
    
    [SerializeField]
    private AuditionBallViewBase m_BallView;
    /// <summary>
    /// item ball type
    /// </summary>
    [SerializeField]
    private AuditionBallType m_BallType;

    /// <summary>
    /// Plain arrow type used for key matching. For a super ball it differs from m_BallType.
    /// </summary>
    [SerializeField]
    private AuditionBallType m_MaskBallType;

    /// <summary>
    /// normal pic
    /// </summary>
    [SerializeField]
    private UISprite m_picNormal;

    /// <summary>
    /// super pic
    /// </summary>
    [SerializeField]
    private UISprite m_picSuper;

    private bool mKeyBall;
    private int mRoundIndex;

    public AuditionBallType BallType
    {
        get { return m_BallType; }
    }

    public AuditionBallType MaskBallType
    {
        get { return m_MaskBallType; }
    }

    public bool IsKeyBall
    {
        get { return mKeyBall; }
        set { mKeyBall = value; }
    }

    public int RoundIndex
    {
        get { return mRoundIndex; }
        set { mRoundIndex = value; }
    }


    /// <summary>
    /// Called once when the ball is created. It shows exactly one of the two sprites and gives that
    /// sprite to the view as its normal-state object, so later state changes toggle the correct
    /// picture.
    /// </summary>
    public void InitAuditionBall(bool isSuperMode, AuditionBallType ballType, AuditionBallType maskBallType)
    {
        m_MaskBallType = maskBallType;
        m_BallType = ballType;
        if (m_picNormal != null)
        {
            m_picNormal.gameObject.SetActive(!isSuperMode);
        }
        if (m_picSuper != null)
        {
            m_picSuper.gameObject.SetActive(isSuperMode);
        }
        if (m_BallView != null)
        {
            if (isSuperMode)
            {
                m_BallView.InitBallView(m_picSuper.gameObject);
            }
            else
            {
                m_BallView.InitBallView(m_picNormal.gameObject);
            }
        }
    }

    /// <summary>
    /// true shows the hit look with its effect, and false restores the normal look after a miss.
    /// </summary>
    public void OnPressState(bool press)
    {
        if (m_BallView != null)
        {
            if (press)
            {
                m_BallView.OnBeatState();
            }
            else
            {
                m_BallView.OnNormalState();
            }
        }
    }

    public void ResetView()
    {
        if (m_BallView != null)
        {
            m_BallView.OnResetView();
        }
    }

    public void ShowEffect()
    {
        if (m_BallView != null)
        {
            m_BallView.OnShowEffect();
        }
    }
}
