/*
 * Runs the lantern stage info window, which is opened from another UI whose flag arrives in the
 * window data. On show it picks either the stage info panel or the star-friend invite panel, based
 * on the opening UI, whether the single-challenge guide step is current, and whether any friends
 * meet m_NeedStar. Start registers network handlers: a sweep result shows rewards or an error box,
 * a stage change success closes the window, and an invite response returns to stage info or closes
 * the window with a tip.
 */
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using System.Collections.Generic;

public class LanternStageInfoCtrl : UIWnd
{
    /// <summary>
    /// Passed to the friend lookup as the star requirement; only friends it returns make the invite
    /// panel possible.
    /// </summary>
    [UnityEngine.SerializeField]
    private int m_NeedStar = 1;
    [UnityEngine.SerializeField]
    private LanternZone_StageInfo m_StageInfo;
    [UnityEngine.SerializeField]
    private LanternZone_SweepReward m_SweepReward;
    [UnityEngine.SerializeField]
    private LanternZone_InviteFriend m_InviteFriend;
    [UnityEngine.SerializeField]
    private FunctionGuideDock m_LanternGuideStartStage;

    /// <summary>
    /// Kept across showings: a show with null window data reuses the previous value.
    /// </summary>
    private UIFlag m_BelongTo;//which ui opened this wnd

    public override UIFlag UIID
    {
        get { return UIFlag.ui_lantern_stage_info; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null)
        {
            m_BelongTo = (UIFlag)wndData.ExData;
        }
        // The sweep reward panel gets the opening UI and starts hidden until a sweep succeeds.
        m_SweepReward.FromUI = m_BelongTo;
        m_SweepReward.gameObject.SetActive(false);
        System.Collections.Generic.List<PrideLor.Client.Network.Friend.FriendInfo> list = PrideLor.Client.Logic.Friend.FriendData.GetStarFriendList(m_NeedStar);
        bool isInGuide = (LanternData.CurentGuideSmallStep == LanternGuideSmallStep.SingleChallenge);
        // The invite panel is shown only outside the single-challenge guide step and only when at
        // least one star friend exists.
        bool isShowInvite = !isInGuide && list.Count > 0;

        // When opened from multi-choose, the invite panel is never shown and stage info always is.
        if (m_BelongTo != UIFlag.ui_lantern_multi_choose)
        {
            UIUtils.SetActive(m_StageInfo, !isShowInvite);
            UIUtils.SetActive(m_InviteFriend, isShowInvite);
            if(isInGuide)
            {
                m_StageInfo.InitStageInfo(m_BelongTo);
                // The guide prompt text comes from a tips key built from the guide prefix plus the
                // current small step's name.
                m_LanternGuideStartStage.ShowGuide(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(LanternData.LANTERNGUIDEPREFIX + LanternData.CurentGuideSmallStep), false, PrideLor.Client.Logic.Guide.DetachFunctionGuide.Instance, null);
            }
            else if (isShowInvite)
            {
                m_InviteFriend.Show(this, list);
            }
            else
            {
                m_StageInfo.InitStageInfo(m_BelongTo);
            }
        }
        else
        {
            UIUtils.SetActive(m_InviteFriend, false);
            m_StageInfo.InitStageInfo(m_BelongTo);
        }
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Init zone info only for re-refresh
    /// </summary>
    public void InitStageInfo()
    {
        UIUtils.SetActive(m_StageInfo, true);
        m_StageInfo.InitStageInfo(m_BelongTo);
    }

    private void Start()
    {
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_QuickFinishParcloseSuc, OnQuickFinishParcloseSucess);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_QuickFinishParcloseFail, OnQuickFinishParcloseFail);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_ChangeLanternStageInfoSuc, OnChangeLanternStageInfoSuc);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_ChangeLanternStageInfoFail, OnChangeLanternStageFail);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_InviteStarFriend, OnInviteStarFriendRes);
    }

    private void OnQuickFinishParcloseSucess(PrideLor.Client.Network.GameMsgBase msg)
    {
        GameMsg_S2C_QuickFinishParcloseSuc realMsg = msg as GameMsg_S2C_QuickFinishParcloseSuc;
        if(realMsg != null)
        {
            // A successful sweep shows the reward list from the message, then refreshes the
            // stage's sweep state.
            m_SweepReward.gameObject.SetActive(true);
            m_SweepReward.RefreshRewardList(realMsg);
            m_StageInfo.RefreshStageSweep();
        }
    }

    private void OnQuickFinishParcloseFail(PrideLor.Client.Network.GameMsgBase msg)
    {
        GameMsg_S2C_QuickFinishParcloseFail realMsg = msg as GameMsg_S2C_QuickFinishParcloseFail;
        if(realMsg != null)
        {
            // The error tips key is "LanternZone_SweepError" followed by the numeric error code.
            string errorTips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("LanternZone_SweepError" + realMsg.m_nError);
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(errorTips, null);
        }
    }

    private void OnChangeLanternStageInfoSuc(PrideLor.Client.Network.GameMsgBase Msg)
    {
        UIMgr.HideUI(UIID);
    }
    private void OnChangeLanternStageFail(PrideLor.Client.Network.GameMsgBase msg)
    {
        GameMsg_S2C_ChangeLanternStageInfoFail realMsg = msg as GameMsg_S2C_ChangeLanternStageInfoFail;
        if(realMsg != null)
        {
            // Only the HardStageNotExited error closes the window; any other failure leaves it
            // open with no message.
            if (realMsg.m_nErrorType == (uint)ErrorCodeType.HardStageNotExited)
            {
                UIMgr.HideUI(UIID);
            }
        }
    }

    private void OnInviteStarFriendRes(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Friend.GameMsg_S2C_InviteStarFriend realMsg = msg as PrideLor.Client.Network.Friend.GameMsg_S2C_InviteStarFriend;
        if (realMsg != null)
        {
            // On success the window returns to stage info; any other result closes the window and
            // shows a tip looked up by the error enum's name.
            if (realMsg.m_Error == InviteStarError.FriendInviteStar_Ok)
            {
                InitStageInfo();
            }
            else
            {
                UIMgr.CloseUI(this);
                TipsBoxControl.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(realMsg.m_Error.ToString()),null);
            }
        }
        
    }

}
