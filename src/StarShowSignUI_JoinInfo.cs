/*
 * Shows the player's star show sign-up entry: match title, like, flower and variety progress, the
 * popularity bar, own rank and score, and the first-place and previous-place players with their
 * photos. InitUIView must run before FillData, because it stores the controller and fetches the
 * StarShowSignInfo that FillData, the LoadPhoto coroutine and the click handlers all read;
 * FillData ignores its own argument. HideUIView stops photo loading, releases the three photos and
 * clears the info. While enabled, the view listens for guide broadcasts that toggle three
 * highlight frames by id.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.StarShow;

public class StarShowSignUI_JoinInfo : AStarShowBaseUI
{
    [SerializeField]
    private UILabel mMatchNameLabel;
    [SerializeField]
    private StarShowPopularUI_Bonus mStarShowSentimentBonus;
    [SerializeField]
    private UILabel mLabelSentiment;
    [SerializeField]
    private UISprite mSpriteSentimentSlider;
    [SerializeField]
    private UILabel mProgressLabel;
    [SerializeField]
    private Animation mBonusAnimation;
    /// <summary>
    /// Width in local-scale units that a full popularity bar reaches; FillData multiplies it by the
    /// popularity fraction, so 0.5 gives 60 with the default 120.
    /// </summary>
    [SerializeField]
    private float mProgressBaseLength = 120;
    [SerializeField]
    private UILabel mPraiseLabel;
    [SerializeField]
    private UILabel mFlowerLabel;
    [SerializeField]
    private UILabel mNoticeLabel;
    [SerializeField]
    private GameObject mPraiseParent;
    [SerializeField]
    private GameObject mFlowerParent;
    [SerializeField]
    private GameObject mNoticeParent;
    [SerializeField]
    private UILabel mMyRankLabel;
    [SerializeField]
    private UILabel mScoreLabel;
    [SerializeField]
    private UILabel m_labelRankedFirst;
    [SerializeField]
    private Glob_UIPhoto mMyHead;
    [SerializeField]
    private Glob_UIPhoto mPreHead;
    [SerializeField]
    private Glob_UIPhoto mFirstHead;
    [SerializeField]
    private UILabel mPreScoreLabel;
    [SerializeField]
    private UILabel mFirstScoreLabel;
    [SerializeField]
    private UILabel mNoticeLevelLabel;
    [SerializeField]
    private UIGrid mPraiseGrid;
    [SerializeField]
    private GameObject mPrePlayer;
    [SerializeField]
    private GameObject mGuideFrameObj;
    [SerializeField]
    private GameObject mGuideFrameFirst;
    [SerializeField]
    private GameObject mGuideFramePrevious;
    [SerializeField]
    private StarShowSignUpGuideMgr mStarShowSignUpGuideMgr;

    /// <summary>
    /// Set from InitUIView's argument and used by FillData and the click handlers, so InitUIView
    /// has to come first.
    /// </summary>
    private StarShowSignUICtrl mStarShowSignUICtrl;
    /// <summary>
    /// Snapshot taken in InitUIView; HideUIView and the close button set it to null, after which
    /// FillData does nothing and LoadPhoto only logs an error.
    /// </summary>
    private StarShowSignInfo m_StarShowSignInfo;

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so the guide's frame toggles reach only an enabled
        // view and no handler stays registered after it is disabled.
        Messenger<int, bool>.AddListener("STARSHOWGUIDE_SHOWPOPULARITY", ShowGuideSprite);
    }

    private void OnDisable()
    {
        Messenger<int, bool>.RemoveListener("STARSHOWGUIDE_SHOWPOPULARITY", ShowGuideSprite);
    }

    public override AStarShowBaseUI InitUIView(object extreData)
    { 
        gameObject.SetActive(true);
        mStarShowSignUICtrl = (StarShowSignUICtrl)extreData;
        // The current guide step is shown only while the sign-up guide is running and a guide
        // manager is assigned, and before the sign info is fetched.
        if (StarShowSignInfoData.SignUpIsGuiding() && mStarShowSignUpGuideMgr != null)
        {
            mStarShowSignUpGuideMgr.ShowCurrentGuide();
        }
        m_StarShowSignInfo = StarShowSignInfoData.GetSignInfo();
        return this;
    }

    public override bool IsShowSearchBtn
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Refreshes every widget from the info fetched in InitUIView; the data argument is not read.
    /// It finishes by restarting the photo coroutine, updating the bonus animation and passing the
    /// info to the controller's ShowPlayer.
    /// </summary>
    public override void FillData(object data)
    {
        if (m_StarShowSignInfo != null)
        {
            SetObjActive(m_StarShowSignInfo.m_nMaxLikes, m_StarShowSignInfo.m_nTotalLikes, mPraiseParent, mPraiseLabel);
            SetObjActive(m_StarShowSignInfo.m_nMaxFlowers, m_StarShowSignInfo.m_nTotalFlowers, mFlowerParent, mFlowerLabel);
            SetObjActive(m_StarShowSignInfo.m_nMaxVarietyCount, m_StarShowSignInfo.m_nFinishedVarietyCount, mNoticeParent, mNoticeLabel);
            // Showing or hiding rows in SetObjActive changes the grid's children, so the grid is
            // repositioned after all three rows are set.
            if (mPraiseGrid != null)
            {
                mPraiseGrid.Reposition();
            }
            mNoticeLevelLabel.text = SystemTips.GetTipsContent("StarShowSignUp_NoticeLv_Txt", string.Empty, m_StarShowSignInfo.m_nVarietyLevel.ToString());
            mLabelSentiment.text = m_StarShowSignInfo.m_nPopularityID.ToString();
            Vector3 scale = mSpriteSentimentSlider.transform.localScale;
            float quotiety = StarShowSignInfoData.GetPopularityPercent();
            // A zero or negative fraction hides the bar and leaves scale.x as it was; otherwise
            // 0.25 with the default length 120 gives a width of 30.
            if (quotiety > 0f)
            {
                mSpriteSentimentSlider.gameObject.SetActive(true);
                scale.x = quotiety * mProgressBaseLength;
            }
            else
            {
                mSpriteSentimentSlider.gameObject.SetActive(false);
            }

            // Formats the fraction as a percent with one decimal, so 0.25 becomes 25.0 with a
            // culture-dependent percent sign.
            mProgressLabel.text = quotiety.ToString("P1");
            mSpriteSentimentSlider.transform.localScale = scale;
            // Stopping by name first means a repeated FillData restarts photo loading instead of
            // running two loaders at once.
            StopCoroutine("LoadPhoto");
            StartCoroutine("LoadPhoto");
            ShowHasBonusAnimation();
            mStarShowSignUICtrl.ShowPlayer(m_StarShowSignInfo);
        }
    }

    /// <summary>
    /// Stops the photo coroutine before releasing the photos, so loading does not continue into
    /// photos that were just released.
    /// </summary>
    public override void HideUIView()
    {
        StopCoroutine("LoadPhoto");
        if (mMyHead != null)
        {
            mMyHead.ReleasePhoto();
        }
        if (mPreHead != null)
        {
            mPreHead.ReleasePhoto();
        }
        if (mFirstHead != null)
        {
            mFirstHead.ReleasePhoto();
        }
        m_StarShowSignInfo = null;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills the rank labels and loads up to three photos, stepping each loader's enumerator by
    /// hand and yielding one frame per step so the loads run in sequence: the main player's, then
    /// the previous player's, then the first-place player's.
    /// </summary>
    private IEnumerator LoadPhoto()
    {
        IEnumerator itor = null;
        if (m_StarShowSignInfo != null)
        {
            mMatchNameLabel.text = m_StarShowSignInfo.m_StrTitle;
            mMyRankLabel.text = m_StarShowSignInfo.m_nMyRank.ToString();
            mScoreLabel.text = m_StarShowSignInfo.m_nMyScore.ToString();

            PlayerBase mainP = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
            if (mainP != null)
            {
                // The main player's sex comes from RoleAttr; the previous player is loaded with
                // Sex_Type.None and the first-place player with Sex_Type.Female.
                Sex_Type roleSexType = mainP.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;

                itor = mMyHead.LoadPhoto(mainP.RoleAttr.RoleID, roleSexType, PhotoType.Small);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            mFirstScoreLabel.text = m_StarShowSignInfo.m_nFirstScore.ToString();
            mPreScoreLabel.text = m_StarShowSignInfo.m_nPreScore.ToString();

            // When the main player is first, their own score fills the first-place slot, the
            // ranked-first label is shown and the previous-player block is hidden without loading
            // its photo.
            if (m_StarShowSignInfo.m_nFirstRoleID == mainP.RoleAttr.RoleID)
            {
                mFirstScoreLabel.text = m_StarShowSignInfo.m_nMyScore.ToString();
                m_labelRankedFirst.gameObject.SetActive(true);
                if (mPrePlayer != null)
                {
                    mPrePlayer.SetActive(false);
                }
            }
            else
            {
                mPreScoreLabel.text = m_StarShowSignInfo.m_nPreScore.ToString();
                m_labelRankedFirst.gameObject.SetActive(false);
                if (mPrePlayer != null)
                {
                    mPrePlayer.SetActive(true);
                }
                itor = mPreHead.LoadPhoto(m_StarShowSignInfo.m_nPreRoleID, Sex_Type.None, PhotoType.Small);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            itor = mFirstHead.LoadPhoto(m_StarShowSignInfo.m_nFirstRoleID, Sex_Type.Female, PhotoType.Small);
            // This loader is advanced with a single MoveNext, yielding at most one frame.
            if (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            Debug.LogError("StarShowSignInfo is null");
        }
    }

    /// <summary>
    /// Hides the row when maxCount is 0; otherwise shows it with text such as 3/10 for doneCount 3
    /// and maxCount 10.
    /// </summary>
    private void SetObjActive(int maxCount, int doneCount, GameObject obj, UILabel label)
    {
        if (maxCount == 0)
        {
            obj.SetActive(false);
        }
        else
        {
            obj.SetActive(true);
            label.text = doneCount + "/" + maxCount;
        }
    }

    /// <summary>
    /// Plays the bonus animation while a popularity reward is available and stops it otherwise;
    /// called from FillData and after the bonus view opens, so the cue follows the current reward
    /// state.
    /// </summary>
    private void ShowHasBonusAnimation()
    {
        if (mBonusAnimation != null)
        {
            if (StarShowSignInfoData.HasPopularityReward)
            {
                mBonusAnimation.Play();
            }
            else
            {
                mBonusAnimation.Stop();
            }
        }
    }

    public void OpenBounsUI()
    {
        if (mStarShowSentimentBonus != null)
        {
            mStarShowSentimentBonus.InitUIView();
        }
        ShowHasBonusAnimation();
    }

    /// <summary>
    /// Target of the STARSHOWGUIDE_SHOWPOPULARITY broadcast: id 0 toggles the popularity frame, 1
    /// the first-place frame and 2 the previous-player frame. Any other id, such as the 3 the guide
    /// manager also sends, is ignored here.
    /// </summary>
    public void ShowGuideSprite(int id, bool isShow)
    {
        if (id == 0)
        {
            if (mGuideFrameObj != null)
            {
                mGuideFrameObj.gameObject.SetActive(isShow);
            }
        }
        else if (id == 1)
        {
            if (mGuideFrameFirst != null)
            {
                mGuideFrameFirst.gameObject.SetActive(isShow);
            }
        }
        else if (id == 2)
        {
            if (mGuideFramePrevious != null)
            {
                mGuideFramePrevious.gameObject.SetActive(isShow);
            }
        }
    }

    private void OnClickCloseBtn()
    {
        mStarShowSignUICtrl.CloseCurrentWindow();
        // Clearing the info after closing makes later FillData calls do nothing until InitUIView
        // fetches it again.
        m_StarShowSignInfo = null;
    }

    private void OnClickGiftClick()
    {
        StarShowSignInfoData.SendGetPopularityInfosReq();
    }

    private void OnClickModifyBtn()
    {
        // Outfits can only be changed while sign-up is open; otherwise a tips box reports that
        // sign-up has finished.
        if (StarShowData.State != StarShowState.SigningUp)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_SignUp_Finish"));
        }
        else
        {
            StarShowData.ShowChooseCloth(m_StarShowSignInfo.m_StrTitle, m_StarShowSignInfo.m_ClothList);
        }
    }

    private void OnClickPreBtn()
    {
        if (m_StarShowSignInfo != null)
        {
            PlayerBase mainP = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
            // When the main player is first, the previous slot is hidden, so no card is requested.
            if (m_StarShowSignInfo.m_nFirstRoleID != mainP.RoleAttr.RoleID)
            {
                mStarShowSignUICtrl.RequestViewInfoCard(m_StarShowSignInfo.m_nPreRoleID);
            }
        }
    }

    private void OnClickFirstBtn()
    {
        if (m_StarShowSignInfo != null)
        {
            PlayerBase mainP = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
            // No card request is sent when the main player is the first-place player.
            if (m_StarShowSignInfo.m_nFirstRoleID != mainP.RoleAttr.RoleID)
            {
                mStarShowSignUICtrl.RequestViewInfoCard(m_StarShowSignInfo.m_nFirstRoleID);
            }
        }
    }
}
