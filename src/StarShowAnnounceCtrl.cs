/*
 * Drives the star-show announcement panel, switching between an office announcement list and the
 * player's own announcement list. Each list is rebuilt from StarShowData into pooled drag-panel
 * items. Server replies registered in Start either re-render a tab or show a failure tip keyed by
 * the result code. While a guide step is active, a mock guide entry is inserted at the top of the
 * matching list, and it is removed once that guide is no longer running; arrows and steps go
 * through StarShowGuideMgr. Update polls the shared variety refresh countdown, and OnShow adds a
 * mall-close listener that OnHide removes, so those two calls come in pairs.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network.SystemSetting;
using System.Collections.Generic;
using PrideLor.Client.Data.Setting;

public class StarShowAnnounceCtrl : StarShowTableBase {
    [SerializeField]
    int m_AdditionNeedStar = 2;
    [SerializeField]
    GameObject m_GoOfficeAnnouncePrefab;
    [SerializeField]
    GameObject m_GoMyAnnouncePrefab;
    [SerializeField]
    GameObject m_GoOffice;
    [SerializeField]
    GameObject m_GoMy;
    [SerializeField]
    GameObject m_GoFree;
    [SerializeField]
    GameObject m_GoVariety;
    [SerializeField]
    GameObject m_GoFreeVariety;
    [SerializeField]
    GameObject m_GoVarietyCount;
    [SerializeField]
    UILabel m_LblVarietyCount;
    [SerializeField]
    GameObject m_GoMyAnnTips;
    [SerializeField]
    UILabel m_LblLeftReceive;
    [SerializeField]
    UILabel m_LblPassport;
    [SerializeField]
    UIDraggablePanel m_DragPanel;
    [SerializeField]
    UISimpleGrid m_OfficeAnnounceGrid;
    [SerializeField]
    UISimpleGrid m_MyAnnounceGrid;
    [SerializeField]
    UICheckboxExtern m_OfficeCheck;
    [SerializeField]
    StarShowAnnounceDetailCtrl m_Detail;
    [SerializeField]
    StarShowGuideMgr m_StarShowGuideMgr;
    [SerializeField]
    Transform m_PanelTL;
    [SerializeField]
    Transform m_PanelBR;
    [SerializeField]
    StarShowCtrl mCtrl;

    /// <summary>
    /// Created lazily on the first render of each tab and reset on later renders, so list items are
    /// reused instead of rebuilt.
    /// </summary>
    DragpanelItemCache<StarShowOfficeAnnounceItem> m_OfficeItemCache;
    DragpanelItemCache<StarShowMyAnnounceItem> m_MyItemCache;

    /// <summary>
    /// Set by OnTabOffice and OnTabMy; sync and activity refresh replies read it so they redraw the
    /// office list only while that tab is showing.
    /// </summary>
    bool m_IsShowOffice = false;

    /// <summary>
    /// Last countdown value drawn on the refresh icons; Update compares it with StarShowData to
    /// redraw only when the value changes.
    /// </summary>
    uint m_VarietyRefreshCountDown;

    Callback<float> m_OnUpdate;

    public Transform PanelTL
    {
        get { return m_PanelTL; }
    }

    public Transform PanelBR
    {
        get { return m_PanelBR; }
    }

    /// <summary>
    /// 不要用awake用start
    /// 放Awake的话，后面逻辑有些问题
    /// </summary>
    void Start()
    {
        // Most handlers ignore the message body and call OnTabOffice or OnTabMy, which re-read the
        // current state from StarShowData.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_AnnouncementsList, OnGetAnnouncementsList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetMyAnnouncementRes, OnGetMyAnnouncementRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ExecuteRes, OnExecuteRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_QuickFinishRes, OnQuickFinishRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetAnnRewardsRes, OnGetAnnRewardsRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_RefreshFailed, OnRefreshFailed);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SyncRefresh, OnSyncRefresh);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_CancelLockedAnnRes, OnCancelLockedAnnRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_RefreshActivityRes, OnRefreshActivityRes);
    }

    void OnCancelLockedAnnRes(GameMsgBase Msg)
    {
        // Calls OnTabMy regardless of the current tab, so a cancel reply also switches the view to
        // the player's own list.
        OnTabMy();//取消锁定后，刷新初始状态
    }

    void OnRefreshActivityRes(GameMsgBase Msg)
    {
        // Redraws only when the office tab is showing, so a refresh does not pull the player away
        // from their own list.
        if (m_IsShowOffice)
        {
            OnTabOffice();
        }
    }

    void OnSyncRefresh(GameMsgBase Msg)
    {
        if (m_IsShowOffice)
        {
            OnTabOffice();//刷新
        }
    }
    #region 我的公告提示
    void ShowMyAnnTips(bool isShow)
    {
        if (m_GoMyAnnTips != null)
        {
            m_GoMyAnnTips.SetActive(isShow);
        }
    }

    #endregion
    void OnRefreshFailed(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_RefreshFailed refreshFailed = Msg as GameMsg_S2C_StarShow_RefreshFailed;
        if (refreshFailed != null)
        {
            // The tip key is the prefix plus the string form of the failure result, so each result
            // needs its own tip entry.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_RefreshFail_" + refreshFailed.m_FailedRes));
        }
    }

    void OnGetAnnRewardsRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_GetAnnRewardsRes getAnnRewardRes = Msg as GameMsg_S2C_StarShow_GetAnnRewardsRes;
        if (getAnnRewardRes != null)
        {
            // Success re-renders the player's own list from StarShowData; any other result shows a
            // tip keyed by that result.
            if (getAnnRewardRes.m_AnnRewardsRes == StarShowGetAnnRewardsRes.Success)
            {
                OnTabMy();
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_GetAnnRewardsFail_" + getAnnRewardRes.m_AnnRewardsRes));
            }
        }
    }

    void OnQuickFinishRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_QuickFinishRes quickFinishRes = Msg as GameMsg_S2C_StarShow_QuickFinishRes;
        if (quickFinishRes != null)
        {
            // Same pattern as the rewards reply: success redraws the own list, anything else shows
            // a keyed tip.
            if (quickFinishRes.m_QuickFinishRes == StarShowQuickFinishRes.Success)
            {
                OnTabMy();
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_QuickFinishFail_" + quickFinishRes.m_QuickFinishRes));
            }
        }
    }

    void OnExecuteRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_ExecuteRes executeRes = Msg as GameMsg_S2C_StarShow_ExecuteRes;
        if (executeRes != null)
        {
            if (executeRes.m_ExecuteRes == StarShowExecuteRes.Success)
            {
                ExecuteAnnSuc();
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_ExecuteFail_"+executeRes.m_ExecuteRes));
            }
        }
    }

    /// <summary>
    /// Runs after a successful execute: it closes the detail panel, refreshes the passport label,
    /// finishes the AnnExcute guide step, redraws the office list and turns on the own-announcement
    /// tip marker.
    /// </summary>
    public void ExecuteAnnSuc()
    {
        if (this.m_Detail != null)
        {
            this.m_Detail.Hide();
        }

        if (m_LblPassport != null)
        {
            m_LblPassport.text = SystemTips.GetTipsContent("StarShow_PassportCount", null, StarShowData.GetPassportCount().ToString());
        }
        m_StarShowGuideMgr.FinishiGuide(StarShowGuideStep.AnnExcute);
        OnTabOffice();

        ShowMyAnnTips(true);
    }

    void Update()
    {
        // Redraws only on change. Free refresh availability is read from StarShowData here, but
        // from the office info in OnTabOffice.
        if (m_VarietyRefreshCountDown != StarShowData.VarietyRefreshCountDown)
        {
            m_VarietyRefreshCountDown = StarShowData.VarietyRefreshCountDown;
            SetRefreshIcon(StarShowData.HasFreeRefresh, m_VarietyRefreshCountDown);
        }
    }

    public override void OnShow(object data)
    {
        /*如果某时刻有商城打开，有些GuideWay会挡住公告界面造成Guide不好用，所以由商城的Close来促发AnnounceUI的刷新
         */
        Messenger.AddListener("STAR_SHOW_MALL_CLOSE", OnCloseMall);

        ShowMyAnnTips(StarShowData.CanAward);

        if (m_OfficeCheck != null)
        {
            // If the office checkbox is already checked, the office list is rendered directly;
            // otherwise the checkbox is switched on instantly instead.
            if (m_OfficeCheck.isChecked)
            {
                OnTabOffice();
            }
            else
            {
                m_OfficeCheck.CheckedInstantly = true;
            }
        }
        if (m_LblPassport != null)
        {
            m_LblPassport.text = SystemTips.GetTipsContent("StarShow_PassportCount", null, StarShowData.GetPassportCount().ToString());
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        Messenger.RemoveListener("STAR_SHOW_MALL_CLOSE", OnCloseMall);
    }

    public void ShowDetail(StarShowOfficeAnnounceInfo m_CurInfo)
    {
        if (m_Detail != null)
        {
            m_Detail.Show(m_CurInfo, this, m_AdditionNeedStar);
        }
    }

    /// <summary>
    /// 奇谈怪论，本来这样会触发一般的Guide，但是由于是任务交付的函数调起，tips会出错
    /// 所以直接由点击来触发，包括此函数里的相关的刷新操作
    /// </summary>
    /// <param name="trans"></param>
    public void ShowOfficeGuide(Transform trans)
    {
        if (m_StarShowGuideMgr != null)
        {
            var guide = m_StarShowGuideMgr.GetGuide(StarShowGuideStep.AnnChoose);
            if (guide != null)
            {
                guide.m_TransGuideArrow = trans;
                m_StarShowGuideMgr.ShowCurGuide();
            }
        }
    }

    #region Show
    #region OffiCE
    /// <summary>
    /// Renders the office tab. The office container is switched on before the null check, so it
    /// stays visible but unfilled when TryGetOfficeInfo returns null.
    /// </summary>
    void OnTabOffice()
    {
        ShowOffice(true);
        StarShowOfficeAnnounce officeInfo = StarShowData.TryGetOfficeInfo();
        if (officeInfo != null)
        {
            bool isGuidingOffice = StarShowData.IsGuidingOfficeAnn();
            if (m_StarShowGuideMgr != null)
            {
                if (StarShowData.CurGuideStep == StarShowGuideStep.GotoMallTab)
                {
                    m_StarShowGuideMgr.FinishiGuide(StarShowGuideStep.GotoMallTab);//有可能是直接点过来的
                }
                else if (StarShowData.IsGuidingMall())
                {//引导直接跳转到商城，必须要QuickFinish以后才能到此处，我们强行显示箭头在隐藏商城的关闭按钮上，再次调用ShowCurGuide，由于Mall表现设定，仅仅是排序
                    m_StarShowGuideMgr.ShowCurGuide();
                }
                else if (StarShowData.IsGuidingMyAnn())
                {
                    m_StarShowGuideMgr.RevertGuide(StarShowGuideStep.MyAnn);
                }
            }
            m_IsShowOffice = true;
            RefreshExcuteCount();
            if (m_OfficeItemCache == null)
            {
                m_OfficeItemCache = new DragpanelItemCache<StarShowOfficeAnnounceItem>(m_GoOfficeAnnouncePrefab, m_OfficeAnnounceGrid, Vector3.zero, m_DragPanel);
            }
            else
            {
                m_OfficeItemCache.ResetCache();
            }
            List<StarShowOfficeAnnounceInfo> annList = officeInfo.m_AnnounceList;
            StarShowOfficeAnnounceInfo refInfo = null;
            if (annList != null && annList.Count > 0)
            {
                // Sort works in place on the list held by the office info, and the first entry
                // after sorting is used to detect an existing guide entry.
                annList.Sort(StarShowOfficeAnnounceInfo.CompareByType);
                refInfo = annList[0];
            }
            if (isGuidingOffice)
            {
                // The list is copied before the mock entry is inserted, so StarShowData's list
                // never receives it; three real entries become a four-entry copy with the guide
                // entry at index 0.
                if (refInfo == null || (refInfo.m_IsGuide == false))
                {
                    if (annList == null)
                    {
                        annList = new List<StarShowOfficeAnnounceInfo>();
                    }
                    else
                    {
                        annList = new List<StarShowOfficeAnnounceInfo>(annList);
                    }
                    refInfo = new StarShowOfficeAnnounceInfo();
                    refInfo.InitGuide();
                    annList.Insert(0, refInfo);//引导专属，放到第一个
                }
            }
            else if (refInfo != null && (refInfo.m_IsGuide == true))
            {
                // Here the mock entry is removed from the office info's own list, not a copy, once
                // the office guide has ended.
                annList.Remove(refInfo);
            }
            if (annList != null)
            {
                StarShowOfficeAnnounceItem item = null;
                for (int i = 0; i < annList.Count; i++)
                {
                    // One pooled item per entry; a null item skips that entry without stopping the
                    // loop.
                    item = m_OfficeItemCache.OccupyItem();
                    if (item != null)
                    {
                        item.Show(annList[i], this);
                    }
                }
            }
            // Resyncing the cached countdown keeps Update from redrawing the icons again on the
            // next frame.
            m_VarietyRefreshCountDown = StarShowData.VarietyRefreshCountDown;
            SetRefreshIcon(officeInfo.m_HasFreeRefresh, m_VarietyRefreshCountDown);
            if (m_DragPanel != null)
            {
                m_DragPanel.ResetPosition();
            }
        }
    }

    /// <summary>
    /// Picks the icons from two flags: free with a zero countdown shows only the free icon; free
    /// with a running countdown shows free-variety plus the count; no free with a running countdown
    /// shows variety plus the count; no free at zero hides every icon.
    /// </summary>
    void SetRefreshIcon(bool hasFree, uint countDown)
    {
        bool isZero = countDown == 0;
        if (m_GoFree != null)
        {
            m_GoFree.SetActive(hasFree && isZero);
        }
        if (m_GoVariety != null)
        {
            m_GoVariety.SetActive(!hasFree && !isZero);
        }
        if (m_GoFreeVariety != null)
        {
            m_GoFreeVariety.SetActive(hasFree && !isZero);
        }
        if (m_GoVarietyCount != null)
        {
            m_GoVarietyCount.SetActive(!isZero);
        }
        if (m_LblVarietyCount != null)
        {
            // The label is written even when its container is hidden by a zero countdown.
            m_LblVarietyCount.text = new GameTime((int)countDown).ToString();
        }
    }

    void RefreshExcuteCount()
    {
        if (m_LblLeftReceive != null)
        {
            // Shows the current execute count against the maximum, both read from StarShowData.
            m_LblLeftReceive.text = SystemTips.GetTipsContent("StarShow_AnnCount", null, StarShowData.CurExcuteCount.ToString(), StarShowData.MaxExcuteCount.ToString());
        }
    }
    #endregion

    #region MY
    /// <summary>
    /// Renders the own tab. Tips and the tab switch happen first, so a null list from TryGetMyInfo
    /// leaves the tab visible but unfilled.
    /// </summary>
    public void OnTabMy()
    {
        ShowMyAnnTips(StarShowData.CanAward);
        ShowOffice(false);
        List<StarShowMyAnnounceInfo> myInfo = StarShowData.TryGetMyInfo();
        if (myInfo != null)
        {
            StarShowMyAnnounceInfo refInfo = null;
            if (myInfo != null && myInfo.Count > 0)
            {
                refInfo = myInfo[0];
            }
            if (StarShowData.IsGuidingMyAnn())//检查容错
            {
                // Unlike the office path, the mock entry is inserted into the list returned by
                // TryGetMyInfo itself, not into a copy.
                if (refInfo == null || (refInfo.m_IsGuide == false))
                {
                    refInfo = new StarShowMyAnnounceInfo();
                    refInfo.InitGuide();
                    if (myInfo == null)
                    {
                        myInfo = new List<StarShowMyAnnounceInfo>();
                    }
                    myInfo.Insert(0, refInfo);
                }
            }
            else if (refInfo != null && (refInfo.m_IsGuide == true))
            {
                // The mock entry is removed from that same list once the own-list guide has ended.
                myInfo.Remove(refInfo);//引导结束要删除引导Mock的数据
            }
            if (m_StarShowGuideMgr != null)
            {
                // The MyAnn step is finished on every render; if the mall guide is active, it is
                // reverted to GotoMallTab because the player reached this tab instead of the mall.
                m_StarShowGuideMgr.FinishiGuide(StarShowGuideStep.MyAnn);
                if (StarShowData.IsGuidingMall())
                {
                    m_StarShowGuideMgr.RevertGuide(StarShowGuideStep.GotoMallTab);//本来是到商城，结果到我的公告
                }
            }
            m_IsShowOffice = false;
            RefreshExcuteCount();
            if (m_MyItemCache == null)
            {
                m_MyItemCache = new DragpanelItemCache<StarShowMyAnnounceItem>(m_GoMyAnnouncePrefab, m_MyAnnounceGrid, Vector3.zero, m_DragPanel);
            }
            else
            {
                m_MyItemCache.ResetCache();
            }
            StarShowMyAnnounceItem item = null;
            for (int i = 0; i < myInfo.Count; i++)
            {
                item = m_MyItemCache.OccupyItem();
                refInfo = myInfo[i];
                if (item != null)
                {
                    item.Show(refInfo, this);
                }
            }
            if (m_DragPanel != null)
            {
                m_DragPanel.ResetPosition();
            }
        }
    }
    #endregion

    /// <summary>
    /// Toggles containers and grids in opposite pairs, so only one tab's content is active at a
    /// time.
    /// </summary>
    void ShowOffice(bool isOffice)
    {
        if (m_GoOffice != null)
        {
            m_GoOffice.SetActive(isOffice);
        }
        if (m_GoMy != null)
        {
            m_GoMy.SetActive(!isOffice);
        }

        if (m_OfficeAnnounceGrid != null)
        {
            m_OfficeAnnounceGrid.gameObject.SetActive(isOffice);
        }
        if (m_MyAnnounceGrid != null)
        {
            m_MyAnnounceGrid.gameObject.SetActive(!isOffice);
        }
    }
    #endregion

    void OnCheckOffice(bool isCheck)
    {
        // The office tab renders from cached data straight away, while OnCheckMy sends a request
        // and waits for OnGetMyAnnouncementRes to render.
        if (isCheck)
        {
            OnTabOffice();
        }
    }

    void OnCheckMy(bool isCheck)
    {
        if (isCheck)
        {
            StarShowMsgSender.SendMyInfoMsg();
        }
    }

    void OnClickMall()
    {
        // Opens the mall UI synchronously, passing the parent controller's UIID.
        UIMgr.ShowUISync(UIFlag.ui_starshow_mall, mCtrl.UIID);
    }

    void OnClicksRefresh()
    {
        // QueryWhetherNeedCharge is handed to TryRefresh as a callback; when it is invoked, it
        // asks the player whether to recharge.
        StarShowData.TryRefresh(QueryWhetherNeedCharge);
    }
    void QueryWhetherNeedCharge()
    {
        string cntpadp = SystemTips.GetTipsContent("Goods_AskForCharge");
        string btnText = SystemTips.GetTipsContent("All_Recharge");
        TipsBoxMgr.ShowYesNoTipsBox(cntpadp, btnText, AskForCharge);
    }
    void AskForCharge()
    {
        // Recharging needs both the function switch and the system setting to be on; otherwise the
        // not-open tip is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            MainLogic.RequestRecharge();
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
        }
    }

    void OnGetAnnouncementsList(GameMsgBase Msg)
    {
        OnTabOffice();
    }

    void OnGetMyAnnouncementRes(GameMsgBase Msg)
    {
        OnTabMy();
    }

    #region GUIDE

    /// <summary>
    /// 需要点击来关闭GuideTan
    /// </summary>
    /// <param name="step"></param>
    public void FinishGuide(StarShowGuideStep step, Transform trans)
    {
        if (m_StarShowGuideMgr != null)
        {
            FunctionGuideDock guide = m_StarShowGuideMgr.GetGuide(step);
            if (guide != null && guide.m_TransGuideArrow == trans)
            {
                m_StarShowGuideMgr.FinishiGuide(step);
            }
        }
    }

    /// <summary>
    /// Finishes the step without checking which transform its arrow points at.
    /// </summary>
    public void FinishGuide(StarShowGuideStep step)
    {
        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.FinishiGuide(step);
        }
    }

    /// <summary>
    /// 重载一些GuideTips的transform绑定
    /// </summary>
    /// <param name="step"></param>
    /// <param name="trans"></param>
    public void SetGuideTrans(StarShowGuideStep step, Transform trans)
    {
        if (m_StarShowGuideMgr != null)
        {
            FunctionGuideDock guide = m_StarShowGuideMgr.GetGuide(step);
            if (guide != null)
            {
                guide.m_TransGuideArrow = trans;
            }
        }
    }

    public void ShowGuide(StarShowGuideStep step)
    {
        // Does nothing unless the requested step is the current one, so callers can ask for any
        // step safely out of order.
        if (step == StarShowData.CurGuideStep)
        {
            if (m_StarShowGuideMgr != null)
            {
                m_StarShowGuideMgr.ShowCurGuide();
            }
        }
    }

    void OnCloseMall()
    {
        // Closing the mall re-shows the current guide only during the MallOpen step, because mall
        // guide arrows can cover this panel while the mall is open.
        if (m_StarShowGuideMgr != null && StarShowData.CurGuideStep == StarShowGuideStep.MallOpen)
        {
            m_StarShowGuideMgr.ShowCurGuide();
        }
    }
    #endregion
}
