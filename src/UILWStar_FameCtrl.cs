/*
 * Drives the fame panel of the LWStar hall. On init it reads the fame role list from LWStarData:
 * when the list has entries it attaches the photo capture and shows the title toggle, and
 * otherwise it shows the empty tip. The title toggle forwards its state to the hall scene
 * component found on the current scene. The ranking button sends a first-page ranking request and
 * starts a wait on the reply type. The reply handler registered in Start then opens the ranking
 * detail and gives the detail grid the reply's rows, page index and total count.
 */
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Network;
using PrideLor.Client.Network.LWStar;
using UnityEngine;

public class UILWStar_FameCtrl : UIBaseBehavior
{
    #region Field

    [SerializeField]
    private Transform mPhotoDock;

    [SerializeField]
    private UIToggleEx mBtnShowTitle;

    [SerializeField]
    private UILabel mLblNoneTips;

    [SerializeField]
    private Glob_HelpCtrl mHelpCtrl;
    [SerializeField]
    private UILWStar_RankingDetailGrid mRankingDetailGrid;
    [SerializeField]
    private UILWStar_RankingDetailUnit mRankingDetailUnit;
    [SerializeField]
    private GameObject m_RankingDetail;

    [SerializeField]
    private GameObject m_Option;
    #endregion

    /// <summary>
    /// Looked up from CommonLogicData.CurrentSceneBehaviour in InitUI only while still null, then
    /// kept. It stays null if no scene is current or the scene lacks the component, and then the
    /// title toggle does nothing.
    /// </summary>
    private LWStarHallScene mDanceStarHallScene;

    private void Start()
    {
        // Registers the handler for ranking list replies, which answer the requests sent by
        // RequestRankingDetailData.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_SeeRankingList, OnGetSeeRankingListRes);
    }

    public override void InitUI(object initData)
    {
        base.InitUI(initData);

        // The ranking detail is hidden on each init; OnEnable or a ranking reply shows it again.
        UIUtils.SetActive(m_RankingDetail,false);
        if (mDanceStarHallScene == null)
        {
            SceneBehaviourBase scene = CommonLogicData.CurrentSceneBehaviour;
            if (scene != null)
            {
                mDanceStarHallScene = scene.GetComponent<LWStarHallScene>();
            }
        }

        // 名人榜名单 查询无数据显示提示
        bool valid = LWStarData.FameRoleInfoList != null && LWStarData.FameRoleInfoList.Count > 0;

        if (valid && mPhotoDock != null)
        {
            PhotoCaptureControl.AttachPhotoCapture(mPhotoDock);
        }
        UIUtils.SetActive(mBtnShowTitle, valid);
        if (mBtnShowTitle != null)
        {
            mBtnShowTitle.Init(false, OnToggleShowTitle);
        }

        // 帮助提示
        if (mHelpCtrl != null)
        {
            mHelpCtrl.SetHelp(SystemTips.GetTipsContent("LWStar_HelpTitle"), LWStarDataMgr.HelpDoc);
        }

        // Uses the same valid flag as the title toggle with the opposite sense, so exactly one of
        // the empty tip and the toggle is active.
        UIUtils.SetActive(mLblNoneTips, !valid);
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        UIUtils.SetActive(m_RankingDetail, true);
        UIUtils.SetActive(m_Option, false);
    }

    public override void HideUI()
    {
        // Detaches before the base hide so the capture attached in InitUI goes away with the
        // panel; it runs even when InitUI attached nothing.
        PhotoCaptureControl.DettachPhotoCapture();
        base.HideUI();
    }

    private void OnToggleShowTitle(bool isShow)
    {
        if (mDanceStarHallScene != null)
        {
            mDanceStarHallScene.ShowPlayerTitle(isShow);
        }
    }

    private void OnClickBtnHelp()
    {
        if (mHelpCtrl != null)
        {
            mHelpCtrl.Show();
        }
    }
    private void OnClickBtnRanking()
    {
        RequestRankingDetailData();
    }
    private void OnGetSeeRankingListRes(GameMsgBase Msg)
    {
        GameMsg_S2C_LWStar_SeeRankingList msg = Msg as GameMsg_S2C_LWStar_SeeRankingList;
        if (msg == null)
            return;
        if (m_RankingDetail == null)
        { return; }
        m_RankingDetail.gameObject.SetActive(true);
        mRankingDetailGrid.InitData(msg.m_RankingInfos,msg.m_PageIndex,msg.m_TotalShowNum);
    }
    private void RequestRankingDetailData()
    {
        GameMsg_C2S_LWStar_SeeRankingList req = new GameMsg_C2S_LWStar_SeeRankingList();
        // Always asks for the first page; the page size comes from the detail unit's ItemCount.
        req.m_PageIndex = 0;
        req.m_PageSize = mRankingDetailUnit.ItemCount;
        NetworkMgr.SendMsg(req);
        // Waits on the reply message type, the same type the handler registered in Start listens
        // for.
        PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_LWStar_SeeRankingList);
    }
    private void OnClickCloseRankingDetail()
    {
        UIUtils.SetActive(m_RankingDetail, false);
    }
}
