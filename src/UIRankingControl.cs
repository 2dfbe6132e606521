/*
 * Ranking window that opens on a view of top-one player models and can switch to a paged list of
 * ranking types. On show it starts the switching screen, turns on the model view, hooks the model
 * click callback and requests ranking types. m_bShowModels decides what the reply does. In model
 * mode it asks for top-one info, then builds models in a coroutine whose finish callback refreshes
 * the page arrows and hides the loading screens. In list mode the reply fills the tab list.
 * Clicking a model asks for couple info or an info card; a couple reply opens the bless card only
 * for a StarCouple model.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Rank;
using PrideLor.Client.Logic.WeddingBlessCard;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Ranking;
using PrideLor.Client.Network.Wedding;
using System;
using System.Collections;
using UnityEngine;

public class UIRankingControl : UIWnd
{
    [SerializeField]
    private GameObject m_RankLoading;
    [SerializeField]
    private UIRankingDetailControl m_RankingDetailCtrl;


    [SerializeField]
    private GameObject m_RankingRules;
    [SerializeField]
    private GameObject m_NewRankingRules;

    [SerializeField]
    private GameObject m_GORankDetail;
    [SerializeField]
    private UITexture m_TexBackground;
    [SerializeField]
    private GameObject m_Explain; 
    [SerializeField]
    private RankingTabItemList m_RankTabList;

    /// <summary>
    /// Sent as PageSize with every ranking-type request.
    /// </summary>
    [SerializeField]
    private byte m_PageSize = 11;

    [SerializeField]
    private GameObject m_modelRank;
    [SerializeField]
    private GameObject m_rankDetail;
    [SerializeField]
    private GameObject m_rankMain;

    [SerializeField]
    private RankingModelsCtrl m_modelCtrlObj;
    [SerializeField]
    private GameObject m_leftBtn;
    [SerializeField]
    private GameObject m_rightBtn;
    [SerializeField]
    private GameObject m_loadingModels;

    /// <summary>
    /// m_nRequestPage is the page actually sent; m_nCurrentPage and m_nPageCount are only read for
    /// the paging bounds checks and are reset by ClearData.
    /// </summary>
    private ushort m_nCurrentPage = 0;
    private ushort m_nRequestPage = 0;
    private ushort m_nPageCount = 0;

    private RankModelTypeInfo m_currentRankInfo = null;

    /// <summary>
    /// Key of the background texture loaded in InitDetailUI and released in OnClickClose.
    /// </summary>
    private string m_strBackgroundName = "bj_13";

    /// <summary>
    /// Set false by OnClick_gotoRankList and back to true by OnClickClose.
    /// </summary>
    private bool m_bShowModels = true;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_ranking; }
    }

    /// <summary>
    /// The three message handlers are registered once here for the window's lifetime, not on each
    /// show.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        //监听消息
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRankingTypesSuc, OnGetRankingTypesSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTopOneInfoResult, OnGetTopOneInfoResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCoupleInfoResult, OnGetCoupleInfoResponse);
    }

    public override void OnShowWnd(WndData wndData)
    {
        StartCoroutine(SwitchingControl.ShowSwitching(true, 0));

        RefreshUI_modelRank(true);

        InitUI();

        RequestRankingTypeInfo();

        base.OnShowWnd(wndData);
    }
    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    private void RefreshUI_modelRank(bool showModelRank)
    {
        UIUtils.SetActive<RankingModelsCtrl>(m_modelCtrlObj, showModelRank);
        UIUtils.SetActive(m_modelRank, showModelRank);
        UIUtils.SetActive(m_rankDetail, !showModelRank);
        UIUtils.SetActive(m_rankMain, !showModelRank);
    }

    private void InitUI()
    {
        if (null != m_modelCtrlObj)
        {
            m_modelCtrlObj.OnClickRankPlayer = OnClickRandModel;
            m_modelCtrlObj.InitUI();
        }
    }

    public void ShowDetail(bool isActive)
    {
        m_GORankDetail.SetActive(isActive);
    }

    public void RerequestCurrentPage()
    {
        // m_RankLoading is shown by RequestRankingTypeInfo and hidden when the reply arrives, so
        // this skips a request while one is still pending.
        if (!m_RankLoading.activeInHierarchy)
        {
            m_nRequestPage = m_nCurrentPage;
            RequestRankingTypeInfo();
        }
    }

    /// <summary>
    /// Moves only one page toward newPage whatever the distance; with current page 2 and newPage 5
    /// it requests page 3.
    /// </summary>
    public void TurnPage(int newPage)
    {
        if (newPage < m_nCurrentPage)
        {
            OnClickPrevPage();
        }
        else if (newPage > m_nCurrentPage)
        {
            OnClickNextPage();
        }
    }

    /// <summary>
    /// Hides the explain, rules and detail objects, steps the texture loader one frame at a time,
    /// sets the background if it was found, and marks the window ready.
    /// </summary>
    private IEnumerator InitDetailUI()
    {
        m_Explain.gameObject.SetActive(false);

        m_RankingRules.SetActive(false);
        m_NewRankingRules.SetActive(false);

        ShowDetail(false);
        IEnumerator itor = ExtraLoader.LoadExtraTextureSync(m_strBackgroundName);
        while (itor.MoveNext())
        {
            yield return null;
        }
        Texture tempNewTex = ExtraLoader.GetExtraTexture(m_strBackgroundName);
        if (tempNewTex != null)
        {
            m_TexBackground.mainTexture = tempNewTex;
        }
        ReadyShow = true;
     }

    private void RequestRankingTypeInfo()
    {
        // The visible loading object is what marks a request as pending.
        m_RankLoading.SetActive(true);

        GameMsg_C2S_GetRankingTypes msgGetRankType = new GameMsg_C2S_GetRankingTypes
        {
            CurrentPage = this.m_nRequestPage,
            PageSize = m_PageSize,
        };
        NetworkMgr.SendMsg(msgGetRankType);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetRankingTypesSuc);
    }

    //回顶尖榜
    private void RequestAllTopOne()
    {
        GameMSG_C2S_GetTopOneInfo msg = new GameMSG_C2S_GetTopOneInfo(1);
        PrideLor.Client.Network.NetworkMgr.SendMsg(msg);
        PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetTopOneInfoResult);
    }

    private void OnGetRankingTypesSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetRankingTypesSuc receive = msg as GameMsg_S2C_GetRankingTypesSuc ;
        // Loading is hidden before the type check, so a failed cast still clears the pending
        // state.
        m_RankLoading.SetActive(false);

        if (receive != null)
        {
            if (m_bShowModels)
            {
                RequestAllTopOne();
            }
            else
            {
                if (null != m_RankTabList)
                {
                    m_RankTabList.InitData(receive.RankingTypeInfos);
                }
            }
        }
        else
        {
            Debug.LogError("UIRankingControl.OnGetRankingTypesSuc's parameter is null.");
        }
    }

    private void OnGetCoupleInfoResponse(GameMsgBase msg)
    {
        // A couple reply is ignored unless the last clicked model was a StarCouple one.
        if (m_currentRankInfo != null && m_currentRankInfo.m_rankType == RankingType.StarCouple)
        {
            GameMsg_S2C_GetCoupleInfoResult receive = msg as GameMsg_S2C_GetCoupleInfoResult;
            if (receive != null)
            {
                UIMgr.ShowUISync(UIFlag.ui_weddingblesscard, this.UIID , receive.m_BlessCardInfo);
            }
        }
    }

    private void OnGetTopOneInfoResult(GameMsgBase msg)
    {
        GameMSG_S2C_GetTopOneInfoResult receive = msg as GameMSG_S2C_GetTopOneInfoResult;
        if (receive != null)
        {

                if (null != m_modelCtrlObj)
                {
                    // The model list comes from RankingData, not from the message. The finish
                    // callback is set before the coroutine starts so it is in place when creation
                    // ends.
                    m_modelCtrlObj.RankList = RankingData.GetModelInfoList();
                    m_modelCtrlObj.OnCreateModelsFinished = OnFinishedCreateModels;
                    m_modelCtrlObj.CurPage = 0;
                    if (null != m_loadingModels)
                    {
                        m_loadingModels.SetActive(true);
                    }
                    StartCoroutine(m_modelCtrlObj.CreateModels());
                }

        }
        else
        {
            UnityEngine.Debug.LogError("OnGetTopOneInfoResult error");
        }
    }

    private void OnFinishedCreateModels()
    {
        if ( null != m_modelCtrlObj)
        {
            m_modelCtrlObj.RefreshPage();
            RefreshUI_arrowBtns();

            if (null != m_loadingModels)
            {
                m_loadingModels.SetActive(false);
                // Hides the switching screen started in OnShowWnd.
                SwitchingControl.HideSwitching();
            }
        }
    }

    private void OnClickRandModel(RankModelTypeInfo info)
    {
        // Stored before the checks, so a later couple reply is matched against this click even
        // when it returns early.
        m_currentRankInfo = info;
        // Returns for null info, null rank data, a null person list or an empty one.
        if (info == null || info.m_rankInfo == null || info.m_rankInfo.PersonInfos == null || 0 >= info.m_rankInfo.PersonInfos.Count)
        {
            return;
        }
        if (info.m_rankType == RankingType.StarCouple)
        {
            BlessCardLogic.RequestCoupleInfo(info.m_rankInfo.CoupleID);
        }
        else
        {
            MainLogic.RequestViewInfocard(info.m_rankInfo.PersonInfos[0].RoleId);
        }
    }


    private void OnClick_left()
    {
        if (null != m_modelCtrlObj)
        {
            m_modelCtrlObj.SubPage();
            RefreshUI_arrowBtns();
        }
    }

    private void OnClick_right()
    {
        if (null != m_modelCtrlObj)
        {
            m_modelCtrlObj.AddPage();
            RefreshUI_arrowBtns();
        }
    }

    private void RefreshUI_arrowBtns()
    {
        if (null != m_leftBtn && null != m_rightBtn && null != m_modelCtrlObj)
        {
            m_leftBtn.SetActive(m_modelCtrlObj.CurPage != 0);
            // The right arrow hides on the last page; with TotalPages 3 it hides at page 2, and
            // the left arrow hides at page 0.
            m_rightBtn.SetActive(m_modelCtrlObj.CurPage != m_modelCtrlObj.TotalPages - 1);
        }
    }

    private void OnClickPrevPage()
    {
        if (m_nCurrentPage > 0)
        {
            m_nRequestPage--;
            RequestRankingTypeInfo();
        }
        else
        {
            Debug.LogWarning("m_nCurrentPage cannot be less than 0.");
        }
    }

    private void OnClickNextPage()
    {
        // m_nPageCount - 1 is computed as int, so with a page count of 0 it is -1 and no request
        // is sent.
        if (m_nCurrentPage < m_nPageCount - 1)
        {
            // The sum is an int and is cast back to ushort for the request field.
            m_nRequestPage = (ushort)(m_nCurrentPage + 1);
            RequestRankingTypeInfo();
        }
        else
        {
            Debug.LogWarning("m_nCurrentPage cannot be greater than  the total number of pages(" + m_nPageCount.ToString() + ").");
        }
    }

    /// <summary>
    /// Returns to the model view and releases the background. It resets paging, clears detail data
    /// and room animations, and re-arms model mode for the next ranking reply.
    /// </summary>
    private void OnClickClose()
    {
        RefreshUI_modelRank(true);

        m_TexBackground.mainTexture  = null;
        ExtraLoader.ReleaseExtraTexture(m_strBackgroundName, null);
        ClearData();


        m_RankingDetailCtrl.ClearDatas();
        AnimationLoader.ClearRoomSceneAnimation();
        m_bShowModels = true;
          }

    private void OnClickReturn_model()
    {
        if (null != m_modelCtrlObj)
        {
            // Models are released before the window closes.
            m_modelCtrlObj.ReleaseModels();
        }

        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// Switches to list mode before requesting, so the reply fills the tab list. ClearData makes
    /// the request ask for page 0, and the background loads alongside the request.
    /// </summary>
    private void OnClick_gotoRankList()
    {
        m_bShowModels = false;
        RefreshUI_modelRank(false);

        ClearData();
        RequestRankingTypeInfo();

        StartCoroutine(InitDetailUI());
    }

    private void ClearData()
    {
         // Zeroes the requested page, current page and page count together.
         m_nRequestPage = 0;
        m_nCurrentPage = 0;
        m_nPageCount = 0;

         }
}
