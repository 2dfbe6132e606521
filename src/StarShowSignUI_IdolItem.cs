/*
 * One idol card in the paged list. FillData takes a StarShowIdolOnlineInfo and fills the name,
 * fans, praise, flowers, score, rank, offline state and photo. The card has front and back faces,
 * which the detail and back buttons flip. Checking the card asks the owning panel to preview that
 * idol's clothes, and the first card of a non-refresh fill checks itself. Delete opens a yes/no
 * box priced from DeleteIdolCurrency. In the PlayIdol guide phase it only hides the card and
 * advances the guide; otherwise it sends a delete request or offers recharge when currency is
 * short.
 */
using System.Collections;
using UnityEngine;

using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.SystemSetting;

public class StarShowSignUI_IdolItem : DragpanelItem
{
    [SerializeField]
    Glob_UIPhoto mPhoto;
    [SerializeField]
    UILabel mNameLable;
    [SerializeField]
    UILabel mPraiseLabel;
    [SerializeField]
    UILabel mFlowerLabel;
    [SerializeField]
    UILabel mScoreLabel;
    [SerializeField]
    UILabel mFunCountLabel;
    [SerializeField]
    Transform mFanCountParent;
    [SerializeField]
    Transform mScoreTrans;
    [SerializeField]
    UILabel mOfflineLabel;

    [SerializeField]
    GameObject mFrontObj;
    [SerializeField]
    GameObject mBackObj;

    [SerializeField]
    RankObject mRankObj;

    [SerializeField]
    Transform mGuideDockDetail;
    [SerializeField]
    Transform mGuideDockDelete;

    [SerializeField]
    Transform[] mGuideDockDetailTL_BR;
    [SerializeField]
    Transform[] mGuideDockDeleteTL_BR;

    [SerializeField]
    UICheckboxExtern mCheckBoxSelect;

    // Set When have the OffLine Label
    [SerializeField]
    Vector3 mTransOnlinePos = Vector3.zero;
    /// <summary>
    /// HandleOfflineTip applies one of these two positions to mFanCountParent; both default to
    /// zero, so unset values put the group at its parent's origin.
    /// </summary>
    [SerializeField]
    Vector3 mTransOfflinePos = Vector3.zero;

    /// <summary>
    /// Set by InitUIView and used by the click handlers and guide calls, so it must be set before
    /// any click.
    /// </summary>
    StarShowSignUI_Idol mIdolUIView = null;
    /// <summary>
    /// Cleared by OnHideItem, after which the selection and delete handlers log an error instead of
    /// acting on a stale idol.
    /// </summary>
    StarShowIdolOnlineInfo mSingleIdolInfo = null;

    public Transform GuideDockDetail 
    { 
        get
        {
            return mGuideDockDetail;
        } 
    }

    public Transform GuideDockDelete 
    { 
        get
        {
            return mGuideDockDelete;
        } 
    }

    /// <summary>
    /// The unit attaches only the first card's docks and these arrays to the guide manager.
    /// </summary>
    public Transform[] GuideDockDetailTL_BR 
    { 
        get
        {
            return mGuideDockDetailTL_BR;
        } 
    }

    public Transform[] GuideDockDeleteTL_BR 
    { 
        get
        {
            return mGuideDockDeleteTL_BR;
        } 
    }

    public void InitUIView(StarShowSignUI_Idol idol)
    {
        mIdolUIView = idol;
    }

    public void FillData(int index,object idolInfo, Transform parent, bool isRefresh)
    {
        // A non-null object of another type throws here; null skips all label updates but still
        // sets the radio root below.
        mSingleIdolInfo = (StarShowIdolOnlineInfo)idolInfo;
        if (mSingleIdolInfo != null)
        {
            mFunCountLabel.text = mSingleIdolInfo.m_nFunsCount.ToString();
            mPraiseLabel.text = StarShowSignInfoData.ConvertIntToString(mSingleIdolInfo.m_nPraise);
            mFlowerLabel.text = StarShowSignInfoData.ConvertIntToString(mSingleIdolInfo.m_nFlower);

            HandleOfflineTip();
            HandleScore();
            HandleName();
            HandleRank();
            
            // Stopping first keeps a reused card from running two photo loads; the string name
            // must match the one in OnHideItem.
            StopCoroutine("LoadPhoto");
            StartCoroutine("LoadPhoto");

            // A refresh keeps the current face and selection; a fresh fill resets the card to its
            // front and checks the first card.
            if (!isRefresh)
            {
                ShowFrontORBack(true);
                ShowDefaultPlayer(index);// check the first player
            }
        }
        if (mCheckBoxSelect != null)
        {
            // Ties the checkbox to the cell's transform as its radio root, so cards on one page
            // share the selection group.
            mCheckBoxSelect.radioButtonRoot = parent;
        }
    }

    /// <summary>
    /// The index is the position within the page, not in the whole list. With 4 per page, filling
    /// page 1 checks overall idol 4.
    /// </summary>
    void ShowDefaultPlayer(int index)
    {
        if (index == 0)
        {
            if (mCheckBoxSelect != null)
            {
                mCheckBoxSelect.CheckedInstantly = true;
            }
            // style cloth
            OnClickItemSelf(true);
        }
    }

    void HandleName()
    {
        mNameLable.text = mSingleIdolInfo.m_strRoleName;
    }

    void HandleOfflineTip()
    {
        if(mSingleIdolInfo != null)
        {
            if (mSingleIdolInfo.IsOnline)
            {
                mOfflineLabel.gameObject.SetActive(false);

                mFanCountParent.localPosition = mTransOnlinePos;
            }
            else
            {
                mOfflineLabel.gameObject.SetActive(true);

                mFanCountParent.localPosition = mTransOfflinePos;
                // Only offline cards show this label, with text derived from m_nOfflineTime.
                mOfflineLabel.text = StarShowSignInfoData.GetOffLineStr(mSingleIdolInfo.m_nOfflineTime);
            }
        }
    }

    void HandleScore()
    {
        if(mSingleIdolInfo != null)
        {
            string ScoreStr = string.Empty;
            if(mSingleIdolInfo.IsOnline)
            {
                mScoreTrans.gameObject.SetActive(true);
                ScoreStr = StarShowSignInfoData.ConvertIntToString(mSingleIdolInfo.m_nScore);
            }
            else
            {
                mScoreTrans.gameObject.SetActive(false);
                // Offline idols get a masked score and their score group is hidden.
                ScoreStr = "****";
            }

            mScoreLabel.text = ScoreStr;
        }
    }

    void HandleRank()
    {
        if(mRankObj!= null)
        {
            mRankObj.InitData(mSingleIdolInfo.m_nRank, mSingleIdolInfo.IsOnline);
        }
    }

    IEnumerator LoadPhoto()
    {
        if (mPhoto != null && mSingleIdolInfo != null)
        {
            // Advances the loader one step per frame, so stopping this coroutine also stops the
            // photo load.
            IEnumerator itor = mPhoto.LoadPhoto(mSingleIdolInfo.m_nRoleId, Sex_Type.Male, PhotoType.Small);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    void OnClickDevoteBtn()
    {
        // In the PlayIdol guide phase, opening details completes the detail-button guide step
        // before the card flips.
        if (StarShowSignInfoData.IsTargetGuideBigStep(EStarShowSignUpGuideBigStep.PlayIdol))
        {
            mIdolUIView.StarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.ThreePoinIdolDetailBtn);
        }
        ShowFrontORBack(false);
    }

    void OnClickBackBtn()
    {
        ShowFrontORBack(true);
    }

    void OnClickDeleteBtn()
    {
        TipsBoxControl.ShowYesNoTipsBox(ShowTips(), IsDeleteIdol, IsNoDeleteIdol);
    }

    string ShowTips()
    {
        DeleteIdolCurrency deleteData = StarShowSignInfoData.DeleteIdolCurrency;
        uint showCurrency = deleteData.Amount;
        
        // During the PlayIdol guide phase the prompt shows a cost of 0, because the delete there
        // is only simulated.
        if (StarShowSignInfoData.IsTargetGuideBigStep(EStarShowSignUpGuideBigStep.PlayIdol))
        {
            showCurrency = 0;
        }

        string content = string.Empty;

        // Types 1, 2 and 3 pick the prompt text; any other type leaves the content empty.
        if (deleteData.Type == 1)
        {
            content = SystemTips.GetTipsContent("StarShowDeleteIdolTips_Txt_MB", string.Empty, showCurrency.ToString());
        }
        else if (deleteData.Type == 2)
        {
            content = SystemTips.GetTipsContent("StarShowDeleteIdolTips_Txt_Money", string.Empty, showCurrency.ToString());
        }
        else if (deleteData.Type == 3)
        {
            content = SystemTips.GetTipsContent("StarShowDeleteIdolTips_Txt_PB", string.Empty, showCurrency.ToString());
        }
        
        return content;
    }

    void IsDeleteIdol()
    {
        if (mSingleIdolInfo != null)
        {
            // In the guide phase no delete message is sent: the card is hidden locally, the label
            // resets to 0 and the guide advances.
            if (StarShowSignInfoData.IsTargetGuideBigStep(EStarShowSignUpGuideBigStep.PlayIdol))
            {
                this.gameObject.SetActive(false);

                mIdolUIView.UpdateGuide();
                mIdolUIView.StarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.ThreePoinIdolDeleteBtn);

                return;
            }

            if (StarShowSignInfoData.IsCurrencyEnough())
            {
                // The delete request goes out by role id; this card does not change itself
                // afterwards.
                StarShowSignInfoData.SendDeleteIdolMsg(mSingleIdolInfo.m_nRoleId);
            }
            else
            {
                QueryWhetherNeedCharge();
            }
        }
        else
        {
            Debug.LogError("StarShowIdolInfo is null");
        }

    }

    void IsNoDeleteIdol()
    {
        // 新手指导完成第一步后，点击否，引导继续
        if (StarShowSignInfoData.IsTargetGuideBigStep(EStarShowSignUpGuideBigStep.PlayIdol))
        {
            // Same hide-and-advance as the confirmed guide path, so declining also lets the guide
            // move on.
            this.gameObject.SetActive(false);

            mIdolUIView.UpdateGuide();
            mIdolUIView.StarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.ThreePoinIdolDeleteBtn);
        }
    }

    void QueryWhetherNeedCharge()
    {
        DeleteIdolCurrency deleteData = StarShowSignInfoData.DeleteIdolCurrency;
        string content = string.Empty;
        // A type 1 shortfall only shows an OK notice; every other type offers a recharge button
        // that leads to AskForCharge.
        if (deleteData.Type == 1)
        {
            content = SystemTips.GetTipsContent("StarShowDeleteIdol_MBNotEnough_Txt");
            TipsBoxMgr.ShowOKTipsBox(content, null);

        }
        else
        {
            content = SystemTips.GetTipsContent("StarShowDeleteIdol_MoneyOrPBNotEnough_Txt");
            string okDes = SystemTips.GetTipsContent("All_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(content,okDes, AskForCharge);
        }
    }

    void AskForCharge()
    {
        // Recharge opens only when both the function switch and the charge setting allow it;
        // otherwise a not-open notice is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && PrideLor.Client.Data.Setting.SystemSetting.IsOpenCharge())
        {
            MainLogic.RequestRecharge();
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"), null);
        }
    }

    /// <summary>
    /// Receives the checkbox state; unchecking does nothing.
    /// </summary>
    void OnClickItemSelf(bool isCheck)
    {
        if(isCheck)
        {
            if (mSingleIdolInfo != null)
            {
                mIdolUIView.ShowPlayer(mSingleIdolInfo);
            }
            else
            {
                Debug.LogError("mSingleIdolInfo is null");
            }
        }
    }
    void ShowFrontORBack(bool isShowFront)
    {
        mFrontObj.SetActive(isShowFront);
        mBackObj.SetActive(!isShowFront);
    }
    /// <summary>
    /// Also runs from OnDisable, so deactivating the card, as the guide delete does, stops the
    /// photo, releases it and clears the data.
    /// </summary>
    public override void OnHideItem()
    {
        StopCoroutine("LoadPhoto");
        if (mPhoto != null)
        {
            mPhoto.ReleasePhoto();
        }
        mSingleIdolInfo = null;
    }
    void OnDisable()
    {
        OnHideItem();
    }
}
