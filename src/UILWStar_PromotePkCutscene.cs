/*
 * Drives the versus cutscene before a promotion PK round: two head icons, an optional round
 * counter, and four tweens for the VS mark and the icons sliding in. Callers set it up with
 * InitCutscene and update the counter with UpdateCurRound. They call ResetAni before PlayAni so
 * each play starts from the tweens' start values. Release frees both head icons.
 */
using PrideLor.Client.Network.LWStar;
using UnityEngine;

public class UILWStar_PromotePkCutscene : MonoBehaviour
{
    [SerializeField]
    private UINumSprite mPicRoundCount = null;

    [SerializeField]
    private HeadIconTexture mLeftIcon = null;

    [SerializeField]
    private HeadIconTexture mRightIcon = null;

    [SerializeField]
    private UIPanel mVsPanel = null;

    [SerializeField]
    private TweenAlpha mTweenAlphaVs = null;

    [SerializeField]
    private TweenScale mTweenScaleVs = null;

    [SerializeField]
    private TweenPosition mLeftIconNode = null;

    [SerializeField]
    private TweenPosition mRightIconNode = null;

    public void InitCutscene(bool isShowRound, LWStarPVPPlayerInfo leftPlayerInfo, LWStarPVPPlayerInfo rightPlayerInfo)
    {
        UIUtils.SetActive(mPicRoundCount, isShowRound);

        // A null player info leaves that icon in whatever state it already had.
        if (leftPlayerInfo != null && mLeftIcon != null)
        {
            mLeftIcon.gameObject.SetActive(true);
            mLeftIcon.InitHeadIcon(leftPlayerInfo.m_nRoleId, leftPlayerInfo.m_bIsBoy, leftPlayerInfo.m_bIsNpc, leftPlayerInfo.m_strNpcPhotoName);
        }

        if (mRightIcon != null && rightPlayerInfo != null)
        {
            mRightIcon.gameObject.SetActive(true);
            mRightIcon.InitHeadIcon(rightPlayerInfo.m_nRoleId, rightPlayerInfo.m_bIsBoy, rightPlayerInfo.m_bIsNpc, rightPlayerInfo.m_strNpcPhotoName);
        }
    }

    public void UpdateCurRound(int round)
    {
        if (mPicRoundCount != null)
        {
            mPicRoundCount.SetNumValue(round);
        }
    }

    public void ResetAni()
    {

        mTweenAlphaVs.Reset();
        mTweenScaleVs.Reset();
        mLeftIconNode.Reset();
        mRightIconNode.Reset();

        // After the tweens are reset, the panel scale, alpha and icon positions are set by hand to
        // each tween's from value, so the start pose shows before PlayAni runs.
        mVsPanel.transform.localScale = mTweenScaleVs.from;
        mVsPanel.alpha = mTweenAlphaVs.from;

        mLeftIconNode.transform.localPosition = mLeftIconNode.from;
        mRightIconNode.transform.localPosition = mRightIconNode.from;
    }

    public void PlayAni()
    {
        mTweenAlphaVs.Play(true);
        mTweenScaleVs.Play(true);
        mLeftIconNode.Play(true);
        mRightIconNode.Play(true);
    }

    public void Release()
    {
        if (mLeftIcon != null)
        {
            mLeftIcon.ReleaseHeadIcon();
        }
        if (mRightIcon != null)
        {
            mRightIcon.ReleaseHeadIcon();
        }
    }
}
