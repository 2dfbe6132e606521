/*
 * Drives the dance group window: it opens on the post tab, switches among the post, information,
 * member, manage and idol panels, and turns actions from those panels into client-to-server
 * messages sent through NetworkMgr. Replies and server pushes come back through handlers
 * registered with NetObserver in Start. Most handlers look up a tip string keyed by the result
 * code, show it in a tip box, and refresh a child panel only when that panel's GameObject is
 * active. Group state is read from static data classes such as MyDanceGroupData and
 * DanceGroupCeremonyData rather than held here. The window also shows a prompt to join the group
 * ceremony and loads badge effects in coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network.SwitchLine;
using PrideLor.Client.Logic.Loading;
using static PrideLor.Client.Data.StaticData;

public class MyDanceGroupUI_Control : UIMenuWnd
{
    [SerializeField]
    private MyDanceGroupUI_Post m_Post = null;
    [SerializeField]
    private MyDanceGroupUI_Infomation m_Infomation = null;
    [SerializeField]
    private MyDanceGroupUI_Member m_Member = null;
    [SerializeField]
    private MyDanceGroupUI_Manage m_Manage = null;
    [SerializeField]
    private MyDanceGroupUI_Activity m_Activity = null;
    [SerializeField]
    private MyDanceGroupUI_ChangePos m_ChangePos = null;
    [SerializeField]
    private MyDanceGroupUI_KickOut m_KickOut = null;
    /// <summary>
    /// Holds the badge and effect selection that RequestSaveDanceGroupTuanhui reads. Its visibility
    /// also gates the select and unlock result handlers.
    /// </summary>
    [SerializeField]
    private MyDanceGroupUI_ChangeTuanhui m_ChangeTuanhui = null;
    [SerializeField]
    private MyDanceGroupUI_Upgrade m_Upgrade = null;
    [SerializeField]
    private MyDanceGroupUI_Contribute m_Contribute = null;
    [SerializeField]
    private MyDanceGroupUI_ActivityList m_ActivityList = null;
    [SerializeField]
    private UIImageButton m_BtnDanceGroupHall = null;
    [SerializeField]
    private UICheckboxExtern m_PostCheckbox = null;
    [SerializeField]
    private UICheckboxExtern m_InfoCheckbox = null;
    [SerializeField]
    private UICheckboxExtern m_ManageCheckbox = null;
    /// <summary>
    /// Hidden by both branches of InitAllInfo, so only OnClickFakeManageBtn's tip is tied to it.
    /// </summary>
    [SerializeField]
    private UIImageButton m_BtnFakeManageBtn = null;
    [SerializeField]
    private GameObject m_GoCeremonyTips = null;
    [SerializeField]
    private UILabel m_LabelCeremonyTips = null;
    /// <summary>
    /// The button's functionName is switched by ShowCeremonyTips between DoEnterCeremony and
    /// DoSwitchLine, depending on which line the player is on.
    /// </summary>
    [SerializeField]
    private UIButtonMessage m_BtnGotoCeremony = null;
    /// <summary>
    /// The apply-item list pruned by OnGetListApplyRes after a batch reply.
    /// </summary>
    [SerializeField]
    private MyDanceGroupUI_Manage_Application m_ManagerApplication = null;
    /// <summary>
    /// Hidden on every tab switch and on window hide. It is shown only when an idol info reply
    /// arrives.
    /// </summary>
    [SerializeField]
    private MyDanceGroupUI_Idol m_IdolUIControl = null;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_mydancegroup; }
    }

    private void _InitWnd()
    {
        // Clears the fairy activity marker before sending the check request. The reply handler
        // OnFairyCheckReward sets it again from DanceGroupFairyData, so a stale marker does not
        // survive a reopen.
        m_Post.SetActivityTip(false);
        DanceGroupFairyData.SendCheckRewardMsg();
        // When the window was opened from the dance group hall (OnClickGoToDanceGroupHallBtn
        // passes this window's ID as the previous one), the button back to the hall is hidden to
        // avoid a loop.
        if (PreWndID == UIFlag.ui_dancegrouphall)
        {
            m_BtnDanceGroupHall.gameObject.SetActive(false);
        }
        else
        {
            m_BtnDanceGroupHall.gameObject.SetActive(true);
        }

        //这个弹出效果。。经过比较后，选择任何场景都显示跳转舞会大厅按钮
        //这样实现起来最好。
        if (CSceneBehaviour.Current != null)
        {
            // The hall button is clickable only inside a WorldScene. If there is no current scene
            // behaviour, isEnabled keeps whatever value it had before.
            WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (worldScene != null)
            {
                m_BtnDanceGroupHall.isEnabled = true;
            }
            else
            {
                m_BtnDanceGroupHall.isEnabled = false;
            }
        }
      
        // Resets the sub-panels and tabs before the ceremony prompt is evaluated, so the prompt
        // decision is the last step of initialisation.
        InitAllInfo();

        //处理场景切换报名舞会提示
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.DanceGroupCeremony) &&
            RoomData.RoomID == 0 &&
            AmusementData.m_RoomId == 0 &&
            MyWeddingRoomData.m_WeddingRoomId == 0 &&
            !DanceGroupCeremonyData.m_bHasRoom)
        {
            // The prompt is considered only when the ceremony feature is switched on, the player
            // is in no room, amusement room or wedding room (all three IDs are zero), and the
            // ceremony has no room flag set. ShowCeremonyTips can still hide it based on the
            // ceremony state.
            ShowCeremonyTips();
        }
        else
        {
            m_GoCeremonyTips.SetActive(false);
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Panels are set up before the base class runs its show logic. OnRefreshWnd follows the
        // same order.
        _InitWnd();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // Releases the manage panel's effect and the idol panel before the base hide, so nothing
        // loaded stays behind while the window is hidden.
        m_Manage.UnloadEffect();
        m_IdolUIControl.OnHideUI();
        base.OnHideWnd();
    }

    public override void OnRefreshWnd()
    {
        _InitWnd();
        base.OnRefreshWnd();
    }

    public void RequestQuitDanceGroup()
    {
        GameMsg_C2S_ExitDanceGroup sendmsg = new GameMsg_C2S_ExitDanceGroup();
        NetworkMgr.SendMsg(sendmsg);
    }
    public void RequestDismissGroup()
    {
        // Only asks for confirmation. The dismiss message is sent by DoDismiss when the player
        // picks yes, and nothing is sent on no.
        String process = SystemTips.GetTipsContent("DanceGroup_DismissGroup");
        TipsBoxMgr.ShowYesNoTipsBox(process, DoDismiss, null);
    }

    public void RequestCancelDismissGroup()
    {
        GameMsg_C2S_CancelDismissDanceGroup sendmsg = new GameMsg_C2S_CancelDismissDanceGroup();
        NetworkMgr.SendMsg(sendmsg);
    }

    public void RequestChangeGroupColor(ushort color)
    {
        GameMsg_C2S_UpdateDanceGroupColor sendmsg = new GameMsg_C2S_UpdateDanceGroupColor();
        sendmsg.m_nColor = color;
        NetworkMgr.SendMsg(sendmsg);
    }

    public void RequestChangeGroupLogo(ushort logoId)
    {
        GameMsg_C2S_UpdateDanceGroupBadge sendmsg = new GameMsg_C2S_UpdateDanceGroupBadge();
        sendmsg.m_nBadge = logoId;
        NetworkMgr.SendMsg(sendmsg);
    }

    public void RequestChangePosTitle(ushort pos, String title)
    {
        GameMsg_C2S_UpdateDanceGroupTitleName sendmsg = new GameMsg_C2S_UpdateDanceGroupTitleName();
        sendmsg.m_nTitle = pos;
        sendmsg.m_strTitleName = title;
        NetworkMgr.SendMsg(sendmsg);
    }

    public void RequestChangeIntro(String newIntro)
    {
        GameMsg_C2S_UpdateDanceGroupProfile sendmsg = new GameMsg_C2S_UpdateDanceGroupProfile();
        sendmsg.m_strProfile = newIntro;
        NetworkMgr.SendMsg(sendmsg);
    }

    public void RequestChangeBriefing(String newBrief)
    {
        GameMsg_C2S_UpdateDanceGroupAnnouncement sendmsg = new GameMsg_C2S_UpdateDanceGroupAnnouncement();
        sendmsg.m_strAnnouncement = newBrief;
        NetworkMgr.SendMsg(sendmsg);
    }

    public void RequestViewInfocard(uint roleId)
    {
        MainLogic.RequestViewInfocard(roleId);
    }

    public void RequestChangePosition(uint roleId, uint newPos)
    {
        GameMsg_C2S_ChangeDanceGroupTitle sendmsg = new GameMsg_C2S_ChangeDanceGroupTitle();
        sendmsg.m_nTargetRoleID = roleId;
        sendmsg.m_nNewTitle = newPos;
        NetworkMgr.SendMsg(sendmsg);
    }

    public void RequestKickOut(uint roleId)
    {
        GameMsg_C2S_KickOutDanceGroupMember sendmsg = new GameMsg_C2S_KickOutDanceGroupMember();
        sendmsg.m_nListRoleID = new List<uint>();
        // The kick-out message carries a list of role IDs. A single kick sends a one-element list.
        sendmsg.m_nListRoleID.Add(roleId);          //单独踢出 客户端调用同一个协议 一个人踢出
        NetworkMgr.SendMsg(sendmsg);
    }

    public void RequestReplyApplication(uint roleId, bool reply)
    {
        GameMsg_C2S_ReplyRequestEnterDanceGroup sendmsg = new GameMsg_C2S_ReplyRequestEnterDanceGroup();
        sendmsg.m_nRoleID = roleId;
        sendmsg.m_bAllow = reply;
        NetworkMgr.SendMsg(sendmsg);
    }

    public void RequestChangeLeader(uint roleId)
    {
        GameMsg_C2S_ChangeDanceGroupLeader sendmsg = new GameMsg_C2S_ChangeDanceGroupLeader();
        sendmsg.m_nNewLeaderID = roleId;
        NetworkMgr.SendMsg(sendmsg);
    }

    public void RequestChangeGroupName(String newName)
    {
        GameMsg_C2S_RequestChangeDanceGroupName sendmsg = new GameMsg_C2S_RequestChangeDanceGroupName();
        sendmsg.m_strNewName = newName;
        NetworkMgr.SendMsg(sendmsg);
    }

    public void RequestUpgradeGroup()
    {
        GameMsg_C2S_RequestUpgradeGroup sendmsg = new GameMsg_C2S_RequestUpgradeGroup();
        NetworkMgr.SendMsg(sendmsg);
    }

    public void RequestContributeRes(uint resA, uint resB, uint resC)
    {
        GameMsg_C2S_RequestContribute sendmsg = new GameMsg_C2S_RequestContribute();
        sendmsg.m_nResACount = resA;
        sendmsg.m_nResBCount = resB;
        sendmsg.m_nResCCount = resC;
        NetworkMgr.SendMsg(sendmsg);
    }

    public void RequestSelectDanceGroupTuanhui(ushort nType)
    {
        GameMsg_C2S_SelectDanceGroupTuanhui sendmsg = new GameMsg_C2S_SelectDanceGroupTuanhui();
        NetworkMgr.SendMsg(sendmsg);
    }
    public void RequestUnlockDanceGroupTuanhui(ushort nEffectId)
    {
        GameMsg_C2S_UnlockDanceGroupTuanhui sendmsg = new GameMsg_C2S_UnlockDanceGroupTuanhui();
        sendmsg.m_nTye = 2;
        sendmsg.m_nUnlockId = nEffectId;
        NetworkMgr.SendMsg(sendmsg);
    }
    public void RequestSaveDanceGroupTuanhui(object obj)
    {
        GameMsg_C2S_SaveDanceGroupTuanhui sendmsg = new GameMsg_C2S_SaveDanceGroupTuanhui();
        // Both IDs come from the change panel's current selection, so the selection must be made
        // there before this is called.
        sendmsg.m_nBadgeId = m_ChangeTuanhui.m_selectBadgeId;
        sendmsg.m_nEffectId = m_ChangeTuanhui.m_selectEffectId;
        NetworkMgr.SendMsg(sendmsg);
    }

    public void RequestDanceGroupActivityStarGetInfo()
    {
        GameMsg_C2S_DanceGroupActivityStarGetInfo sendmsg = new GameMsg_C2S_DanceGroupActivityStarGetInfo();
        NetworkMgr.SendMsg(sendmsg);
    }

    public void RequestDanceGroupActivityStarAddPower(ushort nType)
    {
        GameMsg_C2S_DanceGroupActivityStarAddPower sendmsg = new GameMsg_C2S_DanceGroupActivityStarAddPower();
        sendmsg.m_nType = nType;
        NetworkMgr.SendMsg(sendmsg);
    }

    public void RequestDanceGroupActivityStarOpenPacket(ushort nStarLevel)
    {
        GameMsg_C2S_DanceGroupActivityStarOpenPacket sendmsg = new GameMsg_C2S_DanceGroupActivityStarOpenPacket();
        sendmsg.m_nStarLevel = nStarLevel;
        NetworkMgr.SendMsg(sendmsg);
    }

    public void RequestDanceGroupGetRecords()
    {
        GameMsg_C2S_DanceGroupGetRecords sendmsg = new GameMsg_C2S_DanceGroupGetRecords();
        NetworkMgr.SendMsg(sendmsg);
    }

    void Start()
    {
        // Handlers are registered once when the component starts. Many of them check activeSelf on
        // a panel, so a message that arrives while that panel is closed does no UI work.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExitDanceGroupResult, OnQuitGroupRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DismissDanceGroupResult, OnDismissGroupRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CancelDismissDanceGroupResult, OnCancelDismissGroupRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupColorResult, OnChangeNameColorRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupBadgeResult, OnChangeLogoRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupTitleNameResult, OnChangePosTitleRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupProfileResult, OnChangeIntroRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupAnnouncementResult, OnChangeBriefRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeDanceGroupTitleResult, OnChangePosRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickOutDanceGroupMemberResult, OnKickOutRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeDanceGroupLeaderResult, OnChangeLeaderRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReplyRequestEnterDanceGroupResult, OnGetApplyRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestChangeDanceGroupNameResult, OnChangeNameRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestContributeResult, OnContributeRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestUpgradeGroupResult, OnUpgradeRes);
        // Being kicked out and the group being removed share one handler, and both simply hide the
        // window.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickedOutDanceGroup, DanceGroupRemoved);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupRemoved, DanceGroupRemoved);

        //刷新Member
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupBaseInfo, UpdateMyDanceGroupInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddDanceGroupMember, OnMsgAddGroupMember);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveDanceGroupMember, OnMsgDelGroupMember);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupMember, UpdateGroupMemberListInfo);

        //刷新manager
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyRequestEnterDanceGroup, UpdateApplyMemberList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyRemoveRequestEnter, UpdateApplyMemberList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupAnnounce, UpdateDanceGroupAnnounce);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupProfile, UpdateDanceGroupProfile);

        //刷新Tuanhui
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SelectDanceGroupTuanhuiResult, SelectDanceGroupTuanhuiResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult, UnlockDanceGroupTuanhuiResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeDanceGroupBadgeOrEffectResultNew, SaveDanceGroupTuanhuiResult);

        //刷新活动
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarGetInfoResult, DanceGroupActivityStarGetInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarGetPowerInfoResult, DanceGroupActivityStarGetPowerInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerResult, DanceGroupActivityAddPower);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerNotify, DanceGroupActivityAddPowerNotify);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarOpenPacketResult, DanceGroupActivityStarOpenPacketResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityReset, DanceGroupActivityReset);

        //活动记录
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupGetRecrodsResult, DanceGroupGetRecordsResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReplyRequestListEnterDanceGroupResult, OnGetListApplyRes);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_CHECKISINRANK, OnFairyCheckReward);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetDanceGroupIdolInfoRes, OnGetIdolInfoRes);
    }

    private void InitAllInfo()
    {
        // Pop-up sub-panels are closed on every show or refresh, so none of them stays open over
        // the freshly selected tab.
        m_ChangePos.gameObject.SetActive(false);
        m_KickOut.gameObject.SetActive(false);
        m_ChangeTuanhui.gameObject.SetActive(false);
        m_Upgrade.gameObject.SetActive(false);
        m_Contribute.gameObject.SetActive(false);
        m_Activity.gameObject.SetActive(false);
        m_ActivityList.gameObject.SetActive(false);
        m_IdolUIControl.OnHideUI();
        // Players whose MyDanceGroupData.m_MyPosition is below 2 get no manage tab. The fake
        // manage button is hidden in both branches.
        if (MyDanceGroupData.m_MyPosition < 2)
        {
            m_ManageCheckbox.gameObject.SetActive(false);
            m_BtnFakeManageBtn.gameObject.SetActive(false);
        }
        else
        {
            m_ManageCheckbox.gameObject.SetActive(true);
            m_BtnFakeManageBtn.gameObject.SetActive(false);
        }

        // If the post checkbox is already checked, the post handler is called directly so the post
        // panel is refreshed. Otherwise the checkbox is checked.
        if (m_PostCheckbox.isChecked)
        {
            OnClickPostBtn(true);
        }
        else
        {
            m_PostCheckbox.CheckedInstantly = true;
        }
    }

    private void OnClickPostBtn(bool active)
    {
        if (active)
        {
            // Each tab handler shows its own panel, hides the other three and the idol panel, then
            // tells its panel to load its content. A call with active false does nothing, except
            // in the manage handler.
            m_Post.gameObject.SetActive(true);
            m_Infomation.gameObject.SetActive(false);
            m_Member.gameObject.SetActive(false);
            m_Manage.gameObject.SetActive(false);
            m_IdolUIControl.OnHideUI();
            m_Post.ShowPost();
        }
    }

    private void OnClickInfoBtn(bool active)
    {
        if (active)
        {
            m_Infomation.gameObject.SetActive(true);
            m_Post.gameObject.SetActive(false);
            m_Member.gameObject.SetActive(false);
            m_Manage.gameObject.SetActive(false);
            m_IdolUIControl.OnHideUI();
            m_Infomation.SetMyDanceGroupInfo();
        }
    }

    private void OnClickMemberBtn(bool active)
    {
        if (active)
        {
            m_Member.gameObject.SetActive(true);
            m_Post.gameObject.SetActive(false);
            m_Infomation.gameObject.SetActive(false);
            m_Manage.gameObject.SetActive(false);
            m_IdolUIControl.OnHideUI();
            m_Member.InitMemberList();
        }
    }

    private void OnClickManageBtn(bool active)
    {
        if (active)
        {
            m_Manage.gameObject.SetActive(true);
            m_Post.gameObject.SetActive(false);
            m_Infomation.gameObject.SetActive(false);
            m_Member.gameObject.SetActive(false);
            m_IdolUIControl.OnHideUI();
            m_Manage.InitManage();
        }
        else
        {
            // Leaving the manage tab releases its loaded effect, matching what OnHideWnd does for
            // the whole window.
            m_Manage.UnloadEffect();
        }
    }

    private void OnClickIdolBtn(bool active)
    {
        if (active)
        {
            // Only sends the request. The panel switch happens in OnGetIdolInfoRes once the idol
            // data arrives.
            GameMsg_C2S_GetDanceGroupIdolInfo msg = new GameMsg_C2S_GetDanceGroupIdolInfo();
            NetworkMgr.SendMsg(msg);
        }
    }

    private void OnClickGoToDanceGroupHallBtn()
    {
        // Passes this window's ID as the previous window. That is what makes _InitWnd hide the
        // hall button when the player comes back from the hall.
        UIMgr.ShowUISync(UIFlag.ui_dancegrouphall, null, UIID);
    }

    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }

    private void DoDismiss()
    {
        GameMsg_C2S_DismissDanceGroup sendmsg = new GameMsg_C2S_DismissDanceGroup();
        NetworkMgr.SendMsg(sendmsg);
    }

    private void OnQuitGroupRes(GameMsgBase msg)
    {
        GameMsg_S2C_ExitDanceGroupResult res = msg as GameMsg_S2C_ExitDanceGroupResult;

        if (res != null)
        {
            // The tip key is the prefix plus the numeric result, for example result 3 gives
            // "DanceGroup_QuitGroupRes_3". The other result handlers build their keys the same
            // way.
            String content = SystemTips.GetTipsContent("DanceGroup_QuitGroupRes_" + res.m_nResult.ToString());

            if (res.m_nResult == 0)
            {
                // A successful quit closes this window once the tip box is confirmed. On failure
                // the window stays open.
                TipsBoxMgr.ShowOKTipsBox(content, OnClickCloseBtn);
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(content, null);
            }
        }
    }

    private void OnDismissGroupRes(GameMsgBase msg)
    {
        GameMsg_S2C_DismissDanceGroupResult res = msg as GameMsg_S2C_DismissDanceGroupResult;

        if (res != null)
        {
            if (res.m_nResult == 0)
            {
                // The manage panel's dismiss time is refreshed only on success. The tip is shown
                // for every result, 0 included.
                m_Manage.UpdateDismissTime();
            }
            String content = SystemTips.GetTipsContent("DanceGroup_DismissGroupRes_" + res.m_nResult.ToString());
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    private void OnCancelDismissGroupRes(GameMsgBase msg)
    {
        GameMsg_S2C_CancelDismissDanceGroupResult res = msg as GameMsg_S2C_CancelDismissDanceGroupResult;

        if (res != null)
        {
            if (res.m_nResult == 0)
            {
                m_Manage.UpdateDismissTime();
            }
            String content = SystemTips.GetTipsContent("DanceGroup_CancelDismissGroupRes_" + res.m_nResult.ToString());
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    private void OnChangeNameColorRes(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupColorResult res = msg as GameMsg_S2C_UpdateDanceGroupColorResult;

        if (res != null)
        {
            if (res.m_nResult == 0)
            {
                m_Manage.UpdateChangeInfo();
            }
            String content = SystemTips.GetTipsContent("DanceGroup_ChangeNameColorRes_" + res.m_nResult.ToString());
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    private void OnChangeLogoRes(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupBadgeResult res = msg as GameMsg_S2C_UpdateDanceGroupBadgeResult;

        if (res != null)
        {
            if (res.m_nResult == 0)
            {
                m_Manage.UpdateChangeInfo();
            }
            String content = SystemTips.GetTipsContent("DanceGroup_ChangeLogoRes_" + res.m_nResult.ToString());
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    private void OnChangePosTitleRes(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupTitleNameResult res = msg as GameMsg_S2C_UpdateDanceGroupTitleNameResult;

        if (res != null)
        {
            if (res.m_nResult == 0)
            {
                m_Manage.UpdateChangeInfo();
            }
            String content = SystemTips.GetTipsContent("DanceGroup_ChangePosTitleRes_" + res.m_nResult.ToString());
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    private void OnChangeIntroRes(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupProfileResult res = msg as GameMsg_S2C_UpdateDanceGroupProfileResult;

        if (res != null)
        {
            if (res.m_nResult == 0)
            {
                m_Manage.UpdateChangeInfo();
            }
            String content = SystemTips.GetTipsContent("DanceGroup_ChangeIntroRes_" + res.m_nResult.ToString());
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    private void OnChangeBriefRes(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupAnnouncementResult res = msg as GameMsg_S2C_UpdateDanceGroupAnnouncementResult;

        if (res != null)
        {
            if (res.m_nResult == 0)
            {
                m_Manage.UpdateBrief();
            }
            String content = SystemTips.GetTipsContent("DanceGroup_ChangeBriefRes_" + res.m_nResult.ToString());
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    private void OnChangePosRes(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeDanceGroupTitleResult res = msg as GameMsg_S2C_ChangeDanceGroupTitleResult;

        if (res != null)
        {
            // Position change, kick-out and application replies only show the keyed tip. Member
            // list updates come through the separate member push messages.
            String content = SystemTips.GetTipsContent("DanceGroup_ChangePosRes_" + res.m_nResult.ToString());
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    private void OnKickOutRes(GameMsgBase msg)
    {
        GameMsg_S2C_KickOutDanceGroupMemberResult res = msg as GameMsg_S2C_KickOutDanceGroupMemberResult;

        if (res != null)
        {
            String content = SystemTips.GetTipsContent("DanceGroup_KickOutRes_" + res.m_nResult.ToString());
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }

    }

    private void OnChangeLeaderRes(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeDanceGroupLeaderResult res = msg as GameMsg_S2C_ChangeDanceGroupLeaderResult;

        if (res != null)
        {
            if (res.m_nResult == 0)
            {
                // A change of leader can change the player's own position, so InitAllInfo
                // re-checks manage tab visibility and returns to the post tab.
                InitAllInfo();
            }
            String content = SystemTips.GetTipsContent("DanceGroup_ChangeLeaderRes_" + res.m_nResult.ToString());
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    private void OnGetApplyRes(GameMsgBase msg)
    {
        GameMsg_S2C_ReplyRequestEnterDanceGroupResult res = msg as GameMsg_S2C_ReplyRequestEnterDanceGroupResult;

        if (res != null)
        {
            String content = SystemTips.GetTipsContent("DanceGroup_ApplyRes_" + res.m_nResult.ToString());
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    private void OnChangeNameRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestChangeDanceGroupNameResult res = msg as GameMsg_S2C_RequestChangeDanceGroupNameResult;

        if (res != null)
        {
            if (res.m_nResult == 0)
            {
                m_Manage.UpdateChangeInfo();
                // Passes the reply through only to satisfy the handler signature.
                // UpdateMyDanceGroupInfo ignores its argument and refreshes the information panel
                // if it is open.
                UpdateMyDanceGroupInfo(res);
            }

            String content = String.Empty;

            // Result 7 gets a yes/no box with the "All_Buy" button. On yes, the value 31023 is
            // handed to OnGotoMallCart as the callback argument.
            if (res.m_nResult == 7)       //消耗物品不足 加入MsgBox
            {
                content = SystemTips.GetTipsContent("DanceGroup_ChangeNameRes_7");
                TipsBoxMgr.ShowYesNoTipsBox(content, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, (uint)31023);
            }
            else if (res.m_nResult == 6)  //cd提示 前缀格式统一被写死了
            {
                string tDayStr = SetCdTime(res.m_nCdTime);   //解析为时分秒的格式字符串
                // The cool-down text fills the second slot of the tip's argument array. The first
                // slot is left empty.
                content = SystemTips.GetTipsContent("DanceGroup_ChangeNameRes_6", new string[] { string.Empty, tDayStr });
                TipsBoxMgr.ShowOKTipsBox(content, null);
            }
            else
            {
                // Every other result, 0 included, uses the generic key, for example
                // "DanceGroup_ChangeNameRes_0" on success.
                content = SystemTips.GetTipsContent("DanceGroup_ChangeNameRes_" + res.m_nResult.ToString());
                TipsBoxMgr.ShowOKTipsBox(content, null);
            }
        }
    }

    private void OnGotoMallCart(object idObj)
    {
        // The callback argument arrives as object and is unboxed to uint. It must therefore be
        // passed as a boxed uint, as OnChangeNameRes does.
        uint id = (uint)idObj;
        List<uint> shoplist = new List<uint>();
        shoplist.Add(id);
        CartControl.CallMallCart(CartControl.CartType.PrivilegeProp, shoplist);
    }

    private string SetCdTime(float times)
    {
        string cdTime = string.Empty;

        // Non-positive times give an empty string.
        if (times > 0)
        {
            GameTime gameTime = new GameTime(times);
            // Days are folded into the hour field and each part is padded to at least two digits.
            // For example 1 day, 2 hours, 3 minutes, 4 seconds gives "26:03:04". Hours over 99
            // simply print more digits.
            cdTime = (gameTime.Hour + gameTime.Day * 24).ToString("D2") + ":" + gameTime.Minute.ToString("D2") + ":" + gameTime.Second.ToString("D2");
        }

        return cdTime;
    }

    private void OnContributeRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestContributeResult res = msg as GameMsg_S2C_RequestContributeResult;

        if (res != null)
        {
            // The tip is shown before the refresh, unlike the name-change handler, which refreshes
            // first.
            String content = SystemTips.GetTipsContent("DanceGroup_ContributeRes_" + res.m_nResult.ToString());
            TipsBoxMgr.ShowOKTipsBox(content, null);

            if (res.m_nResult == 0)
            {
                UpdateMyDanceGroupInfo(res);
            }
        }
    }

    private void OnUpgradeRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestUpgradeGroupResult res = msg as GameMsg_S2C_RequestUpgradeGroupResult;

        if (res != null)
        {
            string content = SystemTips.GetTipsContent("DanceGroup_UpgradeRes_" + res.m_nResult.ToString());
            TipsBoxMgr.ShowOKTipsBox(content, null);

            if (res.m_nResult == 0)
            {
                UpdateMyDanceGroupInfo(res);
                // After an upgrade, each open member view is rebuilt. The member panel is fully
                // re-initialised, and the manage panel's list update is given 0 rather than a role
                // ID.
                if (m_Member.gameObject.activeSelf)
                {
                    m_Member.InitMemberList();
                }

                if (m_Manage.gameObject.activeSelf)
                {
                    m_Manage.UpdateMemberList(0);
                }
            }
        }
    }

    private void OnRechargeEvent()
    {
        // Starts the recharge flow and hides this window so the recharge UI is not covered.
        MainLogic.RequestRecharge();
        UIMgr.HideUI(UIID);
    }

    private void DanceGroupRemoved(GameMsgBase msg)
    {
        UIMgr.HideUI(UIID);
    }

    private void UpdateMyDanceGroupInfo(GameMsgBase msg)
    {
        if (m_Infomation.gameObject.activeSelf)
        {
            m_Infomation.SetMyDanceGroupInfo();
        }
    }

    private void UpdateDanceGroupAnnounce(GameMsgBase msg)
    {
        if (m_Infomation.gameObject.activeSelf)
        {
            m_Infomation.SetMyDanceGroupInfo();
        }

        if (m_Manage.gameObject.activeSelf)
        {
            m_Manage.UpdateBrief();
        }
    }

    private void UpdateDanceGroupProfile(GameMsgBase msg)
    {
        if (m_Manage.gameObject.activeSelf)
        {
            m_Manage.UpdateChangeInfo();
        }
    }

    private void OnMsgAddGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_AddDanceGroupMember res = msg as GameMsg_S2C_AddDanceGroupMember;
        if (res != null)
        {
            // Both member views update for the one role ID carried in the message, and only if
            // they are currently open.
            if (m_Member.gameObject.activeSelf)
            {
                m_Member.RefreshMemberList(res.m_MemberInfo.m_nRoleId);
            }
            if (m_Manage.gameObject.activeSelf)
            {
                m_Manage.UpdateMemberList(res.m_MemberInfo.m_nRoleId);
            }
        }
    }

    private void OnMsgDelGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_RemoveDanceGroupMember res = msg as GameMsg_S2C_RemoveDanceGroupMember;
        if (res != null)
        {
            if (m_Member.gameObject.activeSelf)
            {
                // Removal passes the whole list of role IDs, so several members can leave in one
                // message.
                m_Member.RefreshMemberList(res.m_nListRoleIDs);
            }

            if (m_Manage.gameObject.activeSelf)
            {
                m_Manage.UpdateMemberList(res.m_nListRoleIDs);
            }
        }
    }

    private void UpdateGroupMemberListInfo(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupMember res = msg as GameMsg_S2C_UpdateDanceGroupMember;
        if (res != null)
        {
            // Only an update about the main player can change the player's own position, so tab
            // visibility is re-checked just in that case.
            if (CommonLogicData.IsMainPlayer(res.m_MemberInfo.m_nRoleId))
            {
                if (m_Infomation.gameObject.activeSelf)
                {
                    m_Infomation.SetMyDanceGroupInfo();
                }

                if (MyDanceGroupData.m_MyPosition < 2)
                {
                    // If the manage tab is selected when the player loses manage rights, the info
                    // tab is selected first. The manage checkbox is hidden only after that, so the
                    // window is not left showing a panel whose tab is gone.
                    if (m_ManageCheckbox.isChecked)
                    {
                        m_InfoCheckbox.CheckedInstantly = true;
                    }
                    m_ManageCheckbox.gameObject.SetActive(false);
                }
                else
                {
                    m_ManageCheckbox.gameObject.SetActive(true);
                }
            }

            if (m_Member.gameObject.activeSelf)
            {
                m_Member.RefreshMemberList(res.m_MemberInfo.m_nRoleId);
            }

            if (m_Manage.gameObject.activeSelf)
            {
                m_Manage.UpdateMemberList(res.m_MemberInfo.m_nRoleId);
            }
        }
    }

    private void UpdateApplyMemberList(GameMsgBase msg)
    {
        if (m_Manage.gameObject.activeSelf)
        {
            m_Manage.UpdateApplyList();
        }
    }

    private void SelectDanceGroupTuanhuiResult(GameMsgBase msg)
    {
        // Select and unlock results are ignored unless the badge change panel is open.
        if (m_ChangeTuanhui.gameObject.activeSelf)
        {
            GameMsg_S2C_SelectDanceGroupTuanhuiResult res = msg as GameMsg_S2C_SelectDanceGroupTuanhuiResult;
            if (res != null)
            {
                if (res.m_nErrorCode == 0)
                {
                    m_ChangeTuanhui.ShowTuanhuiInfo(1, true);
                }
                else
                {
                    // A failed select closes the change panel without a tip.
                    m_ChangeTuanhui.gameObject.SetActive(false);
                }
            }
        }
    }

    private void UnlockDanceGroupTuanhuiResult(GameMsgBase msg)
    {
        if (m_ChangeTuanhui.gameObject.activeSelf)
        {
            GameMsg_S2C_UnlockDanceGroupTuanhuiResult res = msg as GameMsg_S2C_UnlockDanceGroupTuanhuiResult;
            if (res != null)
            {
                if (res.m_nErrorCode == 0)
                {
                    // On success a reply of type 1 shows page 1 of the panel and any other type
                    // shows page 2, both with the second argument false.
                    if (res.m_nType == 1)
                    {
                        m_ChangeTuanhui.ShowTuanhuiInfo(1, false);
                    }
                    else        //type as 2
                    {
                        m_ChangeTuanhui.ShowTuanhuiInfo(2, false);
                    }
                }
                else
                {
                    // Only error codes 5 and 8 show a tip. Other failures leave the panel as it is
                    // with no message.
                    switch (res.m_nErrorCode)
                    {
                        case 5:
                            {
                                String content = SystemTips.GetTipsContent("DanceGroup_TanhuiEffectUnlock_NoEnoughRes");
                                TipsBoxMgr.ShowOKTipsBox(content, null);
                                break;
                            }
                        case 8:
                            {
                                String content = SystemTips.GetTipsContent("DanceGroup_TanhuiEffectUnlock_HasUnlocked");
                                TipsBoxMgr.ShowOKTipsBox(content, null);
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            }
        }
    }

    private void SaveDanceGroupTuanhuiResult(GameMsgBase msg)
    {
        GameMsg_S2C_SaveDanceGroupTuanhuiResult res = msg as GameMsg_S2C_SaveDanceGroupTuanhuiResult;
        if (res != null)
        {
            // The manage panel receives the error code whether or not it succeeded, and whether or
            // not the panel is open.
            m_Manage.ChangeLogoBtnState(res.m_nErrorCode);
        }
    }

    private void DanceGroupActivityStarGetInfo(GameMsgBase msg)
    {
        if (m_Activity.gameObject.activeSelf)
        {
            GameMsg_S2C_DanceGroupActivityStarGetInfoResult req = msg as GameMsg_S2C_DanceGroupActivityStarGetInfoResult;
            if (req != null)
            {
                // On success the activity panel is rebuilt. Failures are silent here.
                if (req.m_nErrorCode == 0)
                {
                    m_Activity.InitActivity(false);
                }
            }
        }
    }

    private void DanceGroupActivityStarGetPowerInfo(GameMsgBase msg)
    {
    }

    private void DanceGroupActivityAddPower(GameMsgBase msg)
    {
        if (m_Activity.gameObject.activeSelf)
        {
            GameMg_S2C_DanceGroupActivityAddPowerResult req = msg as GameMg_S2C_DanceGroupActivityAddPowerResult;
            if (req != null)
            {
                if (req.m_nErrorCode == 0)
                {
                    // On success the power display is reset, and the first-login reward is shown
                    // when the reply flags one.
                    m_Activity.ResetPower();
                    if (req.m_bReward)
                    {
                        m_Activity.ShowFirstLoginReward();
                    }
                }
                else
                {
                    // Codes 4, 5, 7, 8 and 9 each map to their own tip. Unlisted codes show
                    // nothing.
                    switch (req.m_nErrorCode)
                    {
                        case 4:
                            {
                                String content = SystemTips.GetTipsContent("DanceGroup_ActivityNumlimit");
                                TipsBoxMgr.ShowOKTipsBox(content, null);
                                break;
                            }
                        case 5:
                            {
                                String content = SystemTips.GetTipsContent("DanceGroup_ActivityMaxStar");
                                TipsBoxMgr.ShowOKTipsBox(content, null);
                                break;
                            }
                        case 7:
                            {
                                String content = SystemTips.GetTipsContent("DanceGroup_ActivityStar_NoEnoughMoney");
                                TipsBoxMgr.ShowOKTipsBox(content, null);
                                break;
                            }
                        case 8:
                            {
                                String content = SystemTips.GetTipsContent("DanceGroup_ActivtyStar_NoEnoughMCoin");
                                TipsBoxMgr.ShowOKTipsBox(content, null);
                                break;
                            }
                        case 9:
                            {
                                String content = SystemTips.GetTipsContent("DanceGroup_ActivtyStar_JoinDGSameDay");
                                TipsBoxMgr.ShowOKTipsBox(content, null);
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            }
        }
    }

    private void DanceGroupActivityAddPowerNotify(GameMsgBase msg)
    {
        if (m_Activity.gameObject.activeSelf)
        {
            GameMsg_S2C_DanceGroupActivityStarAddPowerNotify req = msg as GameMsg_S2C_DanceGroupActivityStarAddPowerNotify;
            if (req != null)
            {
                // Pushes from other members' power additions are forwarded whole to the activity
                // panel.
                m_Activity.AddPowerNotify(req);
            }
        }
    }

    private void DanceGroupActivityStarOpenPacketResult(GameMsgBase msg)
    {
        if (m_Activity.gameObject.activeSelf)
        {
            GameMsg_S2C_DanceGroupActivityStarOpenPacketResult req = msg as GameMsg_S2C_DanceGroupActivityStarOpenPacketResult;
            if (req != null)
            {
                if (req.m_nErrorCode == 0)
                {
                    // The opened packet is identified by the star level echoed back in the reply.
                    m_Activity.OpenPacket(req.m_nStarLevel);
                }
                else
                {
                    // Only codes 6 and 9 produce a tip. Other failures are silent.
                    switch (req.m_nErrorCode)
                    {
                        case 6:
                            {
                                String content = SystemTips.GetTipsContent("DanceGroup_ActivityOpenedPacket");
                                TipsBoxMgr.ShowOKTipsBox(content, null);
                                break;
                            }
                        case 9:
                            {
                                String content = SystemTips.GetTipsContent("DanceGroup_ActivtyStar_JoinDGSameDay");
                                TipsBoxMgr.ShowOKTipsBox(content, null);
                                break;
                            }
                    }
                }
            }
        }
    }

    private void DanceGroupActivityReset(GameMsgBase msg)
    {
        // A reset is answered by asking for fresh activity info. The reply goes to
        // DanceGroupActivityStarGetInfo, which refreshes only if the activity panel is open.
        GameMsg_C2S_DanceGroupActivityStarGetInfo req = new GameMsg_C2S_DanceGroupActivityStarGetInfo();
        NetworkMgr.SendMsg(req);
    }

    private void OnGetListApplyRes(GameMsgBase msg)
    {
        GameMsg_S2C_ReplyRequestListEnterDanceGroupResult res = msg as GameMsg_S2C_ReplyRequestListEnterDanceGroupResult;
        if (res != null)
        {
            // Accepting with a nonzero count shows the batch-accept tip with the count in the
            // second slot. A zero count falls back to the "DanceGroup_ApplyRes_6" tip. Denying
            // shows the batch-deny tip.
            if (res.m_bAllow)
            {
                if (res.m_nAllowCount != 0)
                {
                    string successNumber = res.m_nAllowCount.ToString();
                    string content = SystemTips.GetTipsContent("DanceGroup_ApplyRes_BatchAccept", new string[] { string.Empty, successNumber });
                    TipsBoxMgr.ShowOKTipsBox(content, null);
                }
                else
                {
                    string content = SystemTips.GetTipsContent("DanceGroup_ApplyRes_6");
                    TipsBoxMgr.ShowOKTipsBox(content, null);
                }
            }
            else
            {
                string content = SystemTips.GetTipsContent("DanceGroup_ApplyRes_BatchDeny");
                TipsBoxMgr.ShowOKTipsBox(content, null);
            }

            // Stale items are gathered first and removed in a second loop. Removing them inside
            // the first loop would shift later items under the running index and past the cached
            // count.
            List<MyDanceGroupUI_Manage_ApplyItem> deleteItemList = new List<MyDanceGroupUI_Manage_ApplyItem>();
            var ApplyItems = m_ManagerApplication.ManagerApplyItemList;
            for (int i = 0, __listCount0 = ApplyItems.Count; i < __listCount0; ++i)
            {
                MyDanceGroupUI_Manage_ApplyItem item = ApplyItems[i];
                if (item != null)
                {
                    // An item is stale when its role ID is no longer a key in
                    // MyDanceGroupData.m_ApplyMemberMap, the map the server reply is expected to
                    // have updated.
                    if (!MyDanceGroupData.m_ApplyMemberMap.ContainsKey(item.m_ApplyInfo.m_nRoleID))
                    {
                        deleteItemList.Add(item);
                    }
                }
                else
                {
                    Debug.LogError("MyDanceGroupUI_Control OnGetListApplyRes failed.");
                }
            }

            for (int i = 0, __listCount5 = deleteItemList.Count; i < __listCount5; ++i)
            {
                MyDanceGroupUI_Manage_ApplyItem item = deleteItemList[i];
                if (item != null)
                {
                    m_ManagerApplication.ManagerApplyItemList.Remove(item);
                }
                else
                {
                    Debug.LogError("MyDanceGroupUI_Control  OnGetListApplyRes failed.");
                }
            }
        }
    }

    private void DanceGroupGetRecordsResult(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupGetRecrodsResult res = msg as GameMsg_S2C_DanceGroupGetRecrodsResult;
        if (res != null)
        {
            if (res.m_nErrorCode == 0)
            {
                // On success the manage panel redraws its record list. The false and null
                // arguments are passed through unchanged.
                m_Manage.UpdateRecordList(false, null);
            }
        }
    }

    public void AddEffectPartSync(EffectBase effectBase, int nEffectId, bool bShowLoading)
    {
        // The coroutine runs on MainCoroutine's host rather than on this window, so deactivating
        // this window's GameObject does not stop a load already in progress.
        MainCoroutine.mainCoroutine.StartCoroutine(LoadEffectPartAsyn(effectBase, nEffectId, bShowLoading));
    }

    public IEnumerator LoadEffectPartAsyn(EffectBase effectBase, int nEffectId, bool bShowLoading)
    {
        if (bShowLoading)
        {
            // The loading indicator is turned off at the end even when no effect info is found for
            // the ID, so a missing ID does not leave it stuck on.
            LoadingMgr.ShowLoading(true);
        }
        // Any effect instance already on this effect holder is destroyed and released before the
        // new one is loaded, so the holder owns at most one instance.
        UnloadEffectSync(effectBase);
        //加载特效组件
        CTuanhuiEffectInfo effectInfo = EffectInfoMgr.GetTuanhuiEffectInfoById((ushort)nEffectId);
        if (effectInfo != null)
        {
            effectBase.EffectName = effectInfo.m_name;
            IEnumerator itor = _LoadEffectAsync(effectBase);
            // The nested iterator is drained by hand. Whatever it yields is dropped, so each of
            // its steps waits exactly one frame.
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        if (bShowLoading)
        {
            LoadingMgr.ShowLoading(false);
        }
    }

    private IEnumerator _LoadEffectAsync(EffectBase effectBase)
    {
        if (!string.IsNullOrEmpty(effectBase.EffectName))
        {
            // The asset is loaded by name first and then fetched from EffectLoader's cache. If the
            // load produced nothing, no instance is created.
            IEnumerator itor = EffectLoader.LoadEffectSync(effectBase.EffectName);
            while (itor.MoveNext())
            {
                yield return null;
            }

            GameObject effectAsset = EffectLoader.GetEffectSource(effectBase.EffectName);
            if (effectAsset != null)
            {
                effectBase.EffectMain = (GameObject)GameObject.Instantiate(effectAsset);
                // effectBase must be an EffectElemTuanhui, or these casts throw. The instance is
                // parented to the parent of that element's transform and placed at its Pos.
                effectBase.EffectMain.transform.parent = ((EffectElemTuanhui)effectBase).tf.parent;
                effectBase.EffectMain.transform.position = ((EffectElemTuanhui)effectBase).Pos;
                Vector3 scale = Vector3.one;
                scale = CommonFunc.GetRootScale(effectBase.EffectMain.gameObject);
                // The scale is taken from CommonFunc.GetRootScale for the new object, replacing
                // the Vector3.one start value.
                effectBase.EffectMain.transform.localScale = scale;

                // Moves the instance and its children to the UI layer so it is drawn with the
                // window's UI.
                CommonFunc.SetLayer(effectBase.EffectMain, GameLayer.UI, true, GameLayer.NONE);
            }
        }
    }

    /// <summary>
    /// unload 时destroy maingame 不再 EffectRoot
    /// </summary>
    /// <param name="effectBase"></param>
    public void UnloadEffectSync(EffectBase effectBase)
    {
        if (effectBase != null)
        {
            if (!string.IsNullOrEmpty(effectBase.EffectName))
            {
                GameObject asset = effectBase.EffectMain;
                if (asset != null)
                {
                    // EffectMain is cleared before the object is destroyed, so the holder no
                    // longer refers to it. The asset is then released by the name that is still
                    // stored.
                    effectBase.EffectMain = null;

                    GameObject.Destroy(asset);
                    EffectLoader.ReleaseEffect(effectBase.EffectName, null);
                }
            }
        }
    }

    private void OnClickFakeManageBtn()
    {
        string content = SystemTips.GetTipsContent("Ceremony_StillNew");
        TipsBoxMgr.ShowOKTipsBox(content, null);
    }

    private void OnClickFakeActivity()
    {
        string content = SystemTips.GetTipsContent("Ceremony_StillNew");
        TipsBoxMgr.ShowOKTipsBox(content, null);
    }

    private void ShowCeremonyTips()
    {
        // The prompt appears only when the group's ceremony state is 1. Any other state hides it.
        if (DanceGroupCeremonyData.m_nMyGroupCeremonyState == 1)
        {
            m_GoCeremonyTips.SetActive(true);
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            // Without the main player's attributes, the prompt is shown but its label and button
            // target keep their previous values.
            if (mainPlayer != null && mainPlayer.RoleAttr != null)
            {
                if (mainPlayer.RoleAttr.CurLineID == DanceGroupCeremonyData.m_nMyGroupCeremonyLineID)
                {
                    m_LabelCeremonyTips.text = SystemTips.GetTipsContent("Ceremony_MsgBoxTipsCurLine");
                    // NGUI's UIButtonMessage calls the method by this name string, so renaming
                    // DoEnterCeremony or DoSwitchLine breaks the button without any compile error.
                    m_BtnGotoCeremony.functionName = "DoEnterCeremony";
                }
                else
                {
                    m_LabelCeremonyTips.text = SystemTips.GetTipsContent("Ceremony_MsgBoxTipsOtherLine", string.Empty, DanceGroupCeremonyData.m_strMyGroupCeremonyLineName);
                    m_BtnGotoCeremony.functionName = "DoSwitchLine";
                }
            }
        }
        else
        {
            m_GoCeremonyTips.SetActive(false);
        }
    }

    private void DoEnterCeremony()
    {
        m_GoCeremonyTips.SetActive(false);
        GameMsg_C2S_RequestEnterCeremony msg = new GameMsg_C2S_RequestEnterCeremony();
        NetworkMgr.SendMsg(msg);
        // Waits for the enter-ceremony reply, so the player cannot start another request in the
        // meantime.
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestEnterCeremonyRes);
    }

    private void DoSwitchLine()
    {
        m_GoCeremonyTips.SetActive(false);
        NetworkMgr.SendMsg(new GameMsg_C2S_SwitchLine()
        {
            m_LineId = DanceGroupCeremonyData.m_nMyGroupCeremonyLineID,
        });
        // A line switch is complete only once both the switch reply and the role creation reply
        // arrive, so both message types are awaited.
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SwitchLineRes, GameMsgType.MSG_S2C_CreateRoleSuc);
    }

    private void OnClickNotGoCeremony()
    {
        m_GoCeremonyTips.SetActive(false);
    }

    private void OnFairyCheckReward(GameMsgBase msg)
    {
        // The reward flag is read from DanceGroupFairyData rather than from the message, and it
        // drives both the post tab marker and the fairy entry in the activity list.
        var canReward = DanceGroupFairyData.m_HasLastReward;
        m_Post.SetActivityTip(canReward);
        m_ActivityList.RefreshActicityTip(DanceGroupActivityType.Fairy, canReward);
    }

    private void OnGetIdolInfoRes(GameMsgBase msg)
    {
        GameMsg_S2C_GetDanceGroupIdolInfoRes res = msg as GameMsg_S2C_GetDanceGroupIdolInfoRes;
        if (res != null)
        {
            // Showing the idol panel hides all four tab panels here, because the idol button does
            // not switch panels itself.
            m_Manage.gameObject.SetActive(false);
            m_Post.gameObject.SetActive(false);
            m_Infomation.gameObject.SetActive(false);
            m_Member.gameObject.SetActive(false);
            m_IdolUIControl.OnShowUI(res.m_dictIdolInfo);
        }
    }
}
