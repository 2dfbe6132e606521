/*
 * Runs the event-book screen, which has an all-events tab, a my-events tab and popups for using a
 * privilege. InitUI hides the objects in mHideArr and opens the tab given by the main control's
 * LWStarParam, or tab 1 when there is none. Start registers one handler per server reply, and each
 * handler passes its data to the child control that shows it. OpenPopupUI stores the privilege in
 * mPrivilegeInfo, which is read later when the use reply arrives. The view replies read
 * mCurCheckPrivilegeId, so it must be set before a view request goes out, and HideUI clears both
 * values.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.LWStar;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Network;
using PrideLor.Client.Network.LWStar;

public class UILWStar_PrivilegeCtrl : UIBaseBehavior
{
    [SerializeField]
    private UICheckboxExtern mCheckBoxEventAll;
    [SerializeField]
    private UICheckboxExtern mCheckBoxEventMy;
    [SerializeField]
    private GameObject mGOAllSelectedEffect;
    [SerializeField]
    private GameObject mGOMySelectedEffect;
    [SerializeField]
    private GameObject mGOMyRedPoint;

    /// <summary>
    /// Every entry is hidden again on each InitUI call; null entries are passed to
    /// UIUtils.SetActive as they are.
    /// </summary>
    [SerializeField]
    private GameObject[] mHideArr;

    [SerializeField]
    private UILWStar_Ctrl mLWStarCtrl;
    [SerializeField]
    private UILWStar_PrivilegeAll mPrivilegeAllCtrl;
    [SerializeField]
    private UILWStar_PrivilegeMy mPrivilegeMyCtrl;
    [SerializeField]
    private UILWStar_LikeCtrl mLikeCtrl;
    [SerializeField]
    private UILWStar_PartyCtrl mPartyCtrl;
    [SerializeField]
    private UILWStar_PartyViewCtrl mPartyViewCtrl;
    [SerializeField]
    private UILWStar_LotteryCtrl mLotteryCtrl;
    [SerializeField]
    private UILWStar_LotteryViewCtrl mLotteryViewCtrl;

    /// <summary>
    /// Privilege of the popup opened last through OpenPopupUI; it is null before any popup and
    /// after HideUI.
    /// </summary>
    private CLWStarPrivilegeInfo mPrivilegeInfo;

    /// <summary>
    /// Privilege ID handed to the party or lottery view when its reply arrives; 0 until it is set
    /// and again after HideUI.
    /// </summary>
    private byte mCurCheckPrivilegeId = 0;

	public override void InitUI(object initData)
	{
        base.InitUI(initData);

        if(mHideArr != null)
        {
            for (int i = 0; i < mHideArr.Length;i++ )
            {
                UIUtils.SetActive(mHideArr[i], false);
            }
        }

        // EventBookTabType is cast to byte, and ShowUIByID only handles 1 and 2, so any other
        // value selects no tab.
        if(mLWStarCtrl.LWStarParam != null)    
            ShowUIByID((byte)mLWStarCtrl.LWStarParam.EventBookTabType);
        else
            ShowUIByID(1);

        // The red point reads the shared flag here because the my-events tab may not have been
        // opened, and only opening it clears the flag.
        UIUtils.SetActive(mGOMyRedPoint, LWStarData.IsHaveNewEvent);
}

    public override void HideUI()
    {
        base.HideUI();
        mCurCheckPrivilegeId = 0;
        mPrivilegeInfo = null;
    }

    /// <summary>
    /// The handlers are added once in Start rather than in InitUI, so showing the screen again does
    /// not register them a second time.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AffairResult, this.OnGetAffairResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MyAffairResult, this.OnGetMyAffairResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LookPrivilegeRes, this.OnLookPrivilegeRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UsePrivilegeResult, this.OnUsePrivilegeRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BeUsePrivilegeResult, this.OnBeUsePrivilege);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_GetPartyInfoRes, this.OnGetPartyInfoRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_JoinPartyRes, this.OnJoinPartyRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStarLotteryViewRes, this.OnGetLotteryInfoRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_JoinLotteryRes, this.OnJoinLotteryRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_DeleteEventRes, this.OnDeleteEventRes);
    }

    /// <summary>
    /// Public so the my-events list can set the ID before it asks for a party or lottery view
    /// itself.
    /// </summary>
    public void SetCurCheckPrivilegeId(byte privilegeId)
    {
        mCurCheckPrivilegeId = privilegeId;
    }

    /// <summary>
    /// IDs 11, 13 and 14 share the party popup, ID 12 opens the lottery popup and every other ID
    /// opens the like popup. mPrivilegeInfo is set before any branch so the use reply can tell
    /// which popup to close.
    /// </summary>
    public void OpenPopupUI(CLWStarPrivilegeInfo privilegeInfo)
    {
        mPrivilegeInfo = privilegeInfo;
        if(privilegeInfo.PrivilegeID == 11 || privilegeInfo.PrivilegeID == 13 || privilegeInfo.PrivilegeID == 14)
        {
            mPartyCtrl.InitUI(privilegeInfo);
        }
        else if(privilegeInfo.PrivilegeID == 12)
        {
            OpenLotteryUI(privilegeInfo);
        }
        else
        {
            mLikeCtrl.InitUI(privilegeInfo);
        }
    }

    public void OpenLotteryUI(CLWStarPrivilegeInfo privilegeInfo)
    {
        if(mLotteryCtrl != null)
        {
            mLotteryCtrl.InitUI(privilegeInfo);
        }
    }

    /// <summary>
    /// The uncheck call does nothing; the other tab's check handler is what hides this list.
    /// </summary>
    private void OnCheckAllBtn(bool isCheck)
    {
        if (isCheck)
        {
            mPrivilegeAllCtrl.InitUI();
            mPrivilegeMyCtrl.HideUI();
            ShowBtnEffect(1);
        }
    }

    /// <summary>
    /// Besides switching lists, opening this tab counts as reading new events. It clears the flag,
    /// the local red point and the main tab's tip together, so all three stay in step.
    /// </summary>
    private void OnCheckMyBtn(bool isCheck)
    {
        if(isCheck)
        {
            mPrivilegeMyCtrl.InitUI();
            mPrivilegeAllCtrl.HideUI();
            ShowBtnEffect(2);

            LWStarData.IsHaveNewEvent = false;
            UIUtils.SetActive(mGOMyRedPoint, LWStarData.IsHaveNewEvent);

            if (mLWStarCtrl != null)
            {
                mLWStarCtrl.RefreshTabTips(ELWStarMainTabType.EventBook, LWStarData.IsHaveNewEvent);
            }
        }
    }

    /// <summary>
    /// Only completes the guide step; the list and tabs do not change here.
    /// </summary>
    private void OnClickBookBtn()
    {
        if (mLWStarCtrl != null)
        {
            mLWStarCtrl.GuideMgr.FinishGuide(ELWStarGuideStep.Privilege_Guide_PointBook);
        }
    }

    private void OnClickMyEventBtn()
    {
        if (mLWStarCtrl != null)
        {
            mLWStarCtrl.GuideMgr.FinishGuide(ELWStarGuideStep.Privilege_Guide_PointMyEvent);
        }
    }

    /// <summary>
    /// The checkbox is marked through CheckedWithoutSendMsg and its handler is then called
    /// directly, so the tab is shown exactly once. For example, tabID 2 checks mCheckBoxEventMy and
    /// runs OnCheckMyBtn(true). IDs other than 1 and 2 leave the screen as it is.
    /// </summary>
    private void ShowUIByID(int tabID)
    {
        switch(tabID)
        {
            case 1:
                {
                    if(mCheckBoxEventAll != null)
                    {
                        mCheckBoxEventAll.CheckedWithoutSendMsg = true;
                    }

                    OnCheckAllBtn(true);
                }
                break;
            case 2:
                {
                    if (mCheckBoxEventMy != null)
                    {
                        mCheckBoxEventMy.CheckedWithoutSendMsg = true;
                    }

                    OnCheckMyBtn(true);
                }
                break;
        }
    }

    /// <summary>
    /// Each marker is on only when its tab ID matches, so at most one shows; an ID other than 1 or
    /// 2 turns both off.
    /// </summary>
    private void ShowBtnEffect(int tabID)
    {
        UIUtils.SetActive(mGOAllSelectedEffect, tabID == 1);
        UIUtils.SetActive(mGOMySelectedEffect, tabID == 2);
    }

    /// <summary>
    /// The message is not read; the all-events control fills itself from its own data.
    /// </summary>
    private void OnGetAffairResult(GameMsgBase msg)
    {
        if(mPrivilegeAllCtrl != null)
        {
            mPrivilegeAllCtrl.FillData();
        }
    }

    /// <summary>
    /// The page number, total count and event list of the reply are handed on unchanged. A message
    /// of another type is ignored.
    /// </summary>
    private void OnGetMyAffairResult(GameMsgBase msg)
    {
        GameMsg_S2C_MyAffairResult beUsedEventMsg = msg as GameMsg_S2C_MyAffairResult;
        if (beUsedEventMsg != null 
            && mPrivilegeMyCtrl != null)
        {
            mPrivilegeMyCtrl.FillData(beUsedEventMsg.m_nPage, beUsedEventMsg.m_nTotalCount, beUsedEventMsg.m_ListInfo);
        }
    }

    /// <summary>
    /// The player list is passed to the like popup even when the reply carries an error. The check
    /// uses Error, but the tip key is built from m_nError.
    /// </summary>
    private void OnLookPrivilegeRes(GameMsgBase msg)
    {
        GameMsg_S2C_LookPrivilegeResult usePrivilegeRes = msg as GameMsg_S2C_LookPrivilegeResult;

        if(usePrivilegeRes != null)
        {
            if(mLikeCtrl != null)
            {
                mLikeCtrl.OnLookPrivilegeRes(usePrivilegeRes.PlayerList);
            }

            if((ELWStarUsePrivilegeRes)usePrivilegeRes.Error != ELWStarUsePrivilegeRes.Success)
            {
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(
                    SystemTips.GetTipsContent("LWStar_LookPrivilegeRes_" + usePrivilegeRes.m_nError)
                    );
            }
        }
    }

    /// <summary>
    /// On success, closes the popup that sent the request. For parties (11) and lotteries (12) it
    /// also stores the ID and requests the player's own view so the result can be shown. A reply to a
    /// use from the my-events list (IsRespone) searches that list again instead.
    /// </summary>
    private void OnUsePrivilegeRes(GameMsgBase msg)
    {
        GameMsg_S2C_UsePrivilegeResult usePrivilegeRes = msg as GameMsg_S2C_UsePrivilegeResult;
        
        if(usePrivilegeRes != null)
        {
            if (usePrivilegeRes.Error == ELWStarUsePrivilegeRes.Success)
            {
                // Here a successful use closes and follows up on the popup in mPrivilegeInfo. A
                // reply from the my-events list (IsRespone) or a missing popup takes the else
                // branch and reloads the current page of that list.
                if(mPrivilegeInfo != null && !LWStarData.IsRespone)
                {
                    if (mPrivilegeInfo.PrivilegeID == 13)
                    {
                        mPartyCtrl.HideUI();
                    }
                    else if (mPrivilegeInfo.PrivilegeID == 14)
                    {
                        mPartyCtrl.HideUI();
                    }
                    else if(mPrivilegeInfo.PrivilegeID == 11)
                    {
                        mPartyCtrl.HideUI();
                        // The ID must be stored before the request, because OnGetPartyInfoRes
                        // passes it to the party view when the reply comes.
                        SetCurCheckPrivilegeId(mPrivilegeInfo.PrivilegeID);
                        LWStarMsgSender.SendViewPartyReq(CommonLogicData.MainPlayerID);
                    }
                    else if(mPrivilegeInfo.PrivilegeID == 12)
                    {
                        mLotteryCtrl.HideUI();
                        SetCurCheckPrivilegeId(mPrivilegeInfo.PrivilegeID);
                        LWStarMsgSender.SendLotteryViewReq(CommonLogicData.MainPlayerID);
                    }
                    else
                    {
                        // Privileges other than 11 to 14 came from the like popup, which handles
                        // the reply itself.
                        mLikeCtrl.OnUsePrivilegeRes(msg);
                    }
                }
                else
                {
                    mPrivilegeMyCtrl.RefreshSearch();
                }

                // The all-events list is updated after every successful use, whichever branch ran
                // above.
                if(mPrivilegeAllCtrl != null)
                {
                    mPrivilegeAllCtrl.RefreshState();
                }
            }

            // A tip is shown for success and for failure alike.
            PopupTips(usePrivilegeRes.Error);
        }
    }

    /// <summary>
    /// The message contents are not read; only the shared new-event flag is shown again.
    /// </summary>
    private void OnBeUsePrivilege(GameMsgBase msg)
    {
        UIUtils.SetActive(mGOMyRedPoint, LWStarData.IsHaveNewEvent);
    }

    private void OnDeleteEventRes(GameMsgBase msg)
    {
        GameMsg_S2C_LWStarDeleteEventRes res = msg as GameMsg_S2C_LWStarDeleteEventRes;
        if (res != null)
        {
            // On success the current page is requested again so the deleted event drops out of the
            // list.
            if ((ELWStarUsePrivilegeRes) res.Error == ELWStarUsePrivilegeRes.Success)
            {
                mPrivilegeMyCtrl.RefreshSearch();
            }
            else
            {
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(
                    SystemTips.GetTipsContent("LWStar_DeleteEventRes_" + res.m_nError)
                    );
            }
        }
    }
    
    private void OnGetPartyInfoRes(GameMsgBase msg)
    {
        GameMsg_S2C_LWStar_GetPartyInfoRes getPartyInfoRes = msg as GameMsg_S2C_LWStar_GetPartyInfoRes;
        if (getPartyInfoRes != null)
        {
            // An m_nError of 0 counts as success; any other value picks the tip
            // LWStar_ViewPartyRes_ followed by that number.
            if(getPartyInfoRes.m_nError == 0)
            {
                if (mPartyViewCtrl != null)
                {
                    mPartyViewCtrl.InitUI(mCurCheckPrivilegeId, getPartyInfoRes);
                }
            }
            else
            {
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(
                    SystemTips.GetTipsContent("LWStar_ViewPartyRes_" + getPartyInfoRes.m_nError)
                    );
            }
        }
    }

    private void OnJoinPartyRes(GameMsgBase msg)
    {
        GameMsg_S2C_LWStar_JoinPartyRes joinPartyRes = msg as GameMsg_S2C_LWStar_JoinPartyRes;
        if (joinPartyRes != null)
        {
            // After joining, the owner's party view is requested again and the list page is
            // reloaded, so both show the new state.
            if (joinPartyRes.m_nError == 0)
            {
                mPrivilegeMyCtrl.SendViewPartyOrParty();
                mPrivilegeMyCtrl.RefreshSearch();
            }
            else
            {
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(
                    SystemTips.GetTipsContent("LWStar_JoinPartyRes_" + joinPartyRes.m_nError)
                    );
            }
        }
    }

    private void OnGetLotteryInfoRes(GameMsgBase msg)
    {
        GameMsg_S2C_LWStarLotteryViewResult getLotteryInfoRes = msg as GameMsg_S2C_LWStarLotteryViewResult;
        if (getLotteryInfoRes != null)
        {
            // As with parties, 0 is success and the view receives the ID stored in
            // mCurCheckPrivilegeId.
            if (getLotteryInfoRes.m_nError == 0)
            {
                if (mLotteryViewCtrl != null)
                {
                    mLotteryViewCtrl.InitUI(mCurCheckPrivilegeId, getLotteryInfoRes);
                }
            }
            else
            {
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(
                    SystemTips.GetTipsContent("LWStar_ViewLotteryRes_" + getLotteryInfoRes.m_nError)
                    );
            }
        }
    }

    private void OnJoinLotteryRes(GameMsgBase msg)
    {
        GameMsg_S2C_LWStar_JoinLotteryRes joinLotteryRes = msg as GameMsg_S2C_LWStar_JoinLotteryRes;
        if (joinLotteryRes != null)
        {
            // Same follow-up as joining a party: the owner's lottery view is requested again, then
            // the list is reloaded.
            if (joinLotteryRes.m_nError == 0)
            {
                mPrivilegeMyCtrl.SendViewPartyOrParty();
                mPrivilegeMyCtrl.RefreshSearch();
            }
            else
            {
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(
                    SystemTips.GetTipsContent("LWStar_JoinLotteryRes_" + joinLotteryRes.m_nError)
                    );
            }
        }
    }

    /// <summary>
    /// On success the tip key depends on the privilege. For example, ID 12 gives
    /// "LWStar_UsePrivilegeRes_12_" followed by the byte of Success, and a reply from the my-events
    /// list gets the fixed reply tip. On failure the key always uses the "_1_" form with the error
    /// byte, whatever the privilege.
    /// </summary>
    private void PopupTips(ELWStarUsePrivilegeRes error)
    {
        string strTips = null;
        if (error == ELWStarUsePrivilegeRes.Success)
        {
            if(LWStarData.IsRespone)
            {
                strTips = SystemTips.GetTipsContent("LWStar_UsePrivilegeReplySuc");
            }
            else
            {
                strTips = SystemTips.GetTipsContent("LWStar_UsePrivilegeRes_" + mPrivilegeInfo.PrivilegeID + "_" + (byte)error);
            }
        }
        else
        {
            strTips = SystemTips.GetTipsContent("LWStar_UsePrivilegeRes_1_" + (byte)error);
        }

        DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(strTips);
    }
}
