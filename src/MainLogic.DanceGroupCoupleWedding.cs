/*
 * Handlers in this part of MainLogic take server messages about dance groups, couples and weddings
 * and cast each one to its concrete message type. They write the result into static client stores
 * such as MyDanceGroupData, CoupleData and MyWeddingRoomData, or turn it into chat hints, tip
 * boxes and queued message boxes. Most handlers do nothing when the cast fails, while the
 * invitation handlers log an error instead. Queued notices name a method on this object as a
 * string, along with this.gameObject, so ShowBeInvitedNotice, ShowSeparateNotic and
 * ShowWeddingRemind must keep their names. Replies go back to the server through NetworkMgr when
 * an invitation is accepted and when a couple request from a blacklisted player is refused.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Network.DanceGroup;
using System.Collections.Generic;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Friend;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// 进入舞团
    /// </summary>
    private void EnterDanceGroup(GameMsgBase msg)
    {
        // The as-cast yields null for any other message type, so the group id is only stored when
        // the message really is an enter-success.
        GameMsg_S2C_EnterDanceGroupSuccess rec = msg as GameMsg_S2C_EnterDanceGroupSuccess;

        if (rec != null)
        {
            MyDanceGroupData.m_MyGroupId = rec.m_nGroupID;
            // The DONT_REQUIRE_LISTENER mode lets this broadcast go out even when nothing has
            // subscribed to "QuestAddDanceGroup"; the value 0 is passed as the payload.
            Messenger<uint>.Broadcast("QuestAddDanceGroup", 0, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }

    
    void QuitDanceGroupRes(GameMsgBase msg)
    {
        GameMsg_S2C_ExitDanceGroupResult recMsg = msg as GameMsg_S2C_ExitDanceGroupResult;
        // Only result code 0 counts as success; any other code leaves the group data in place and
        // posts no hint.
        if (null != recMsg && 0 == recMsg.m_nResult)
        {
            //退出成功
            MyDanceGroupData.RemoveGroupInfo();
            // Big-mama data is cleared together with the group info, so nothing about the group
            // that was left stays behind.
            DanceGroupBigMamaData.ClearBigMamaInfo();
            string hintStr = SystemTips.GetTipsContent("DanceGroup_QuitAlready");
            ChatData.AddChatHint(ChatChannel.DanceGroup, hintStr);
        }
    }

    /// <summary>
    /// The message body is never read here; the hint uses only the group name stored locally.
    /// </summary>
    void DanceGroupKickOut(GameMsgBase msg)
    {

        // The group name is read while the group info is still present, before RemoveGroupInfo is
        // called further down, so these steps must stay in this order.
        string[] param = new string[2] { "", MyDanceGroupData.m_MyGroupInfo.m_strGroupName };//这个消息属于自己也能收到的, 这时自己已退出,故参数1传空
        string hintStr = SystemTips.GetTipsContent("DanceGroup_BeKickOut", param);
        ChatData.AddChatHint(ChatChannel.DanceGroup, hintStr);
        MyDanceGroupData.RemoveGroupInfo();
        DanceGroupBigMamaData.ClearBigMamaInfo();
    }

    /// <summary>
    /// This hint needs no group data, so here the clearing can come first and the hint after it.
    /// </summary>
    void DanceGroupRemoved(GameMsgBase msg)
    {
        MyDanceGroupData.RemoveGroupInfo();
        DanceGroupBigMamaData.ClearBigMamaInfo();
        string hintStr = SystemTips.GetTipsContent("DanceGroup_BeDismissed");
        ChatData.AddChatHint(ChatChannel.DanceGroup, hintStr);
    }

    /// <summary>
    /// 更新自己的舞团基本信息
    /// </summary>
    void UpdateMyDanceGroupInfo(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupBaseInfo rec = msg as GameMsg_S2C_UpdateDanceGroupBaseInfo;

        if (rec != null)
        {
            // The base info is replaced with the server's copy as received.
            MyDanceGroupData.UpdateGroupDataInfo(rec.m_MyGroupInfo);
        }
    }

    /// <summary>
    /// 更新舞团公告
    /// </summary>
    void UpdateDanceGroupAnnounce(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupAnnounce rec = msg as GameMsg_S2C_UpdateDanceGroupAnnounce;

        if (rec != null)
        {
            MyDanceGroupData.UpdateGroupAnnouncement(rec.m_NewAnnounce);
        }
    }

    /// <summary>
    /// 更新舞团宣言
    /// </summary>
    void UpdateDanceGroupProfile(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupProfile rec = msg as GameMsg_S2C_UpdateDanceGroupProfile;

        if (rec != null)
        {
            MyDanceGroupData.UpdateGroupProfile(rec.m_NewProfile);
        }
    }

    /// <summary>
    /// 舞团成员刷新
    /// </summary>
    void AddMyDanceGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_AddDanceGroupMember rec = msg as GameMsg_S2C_AddDanceGroupMember;

        if (rec != null)
        {
            // While there is no main player yet, the whole update is skipped, member list
            // included.
            if (CommonLogicData.MainPlayer == null) return;

            MyDanceGroupData.UpdateMemberInfo(rec.m_MemberInfo);
            // The join hint is posted only for other members; the main player's own entry is
            // stored silently.
            if (!CommonLogicData.IsMainPlayer(rec.m_MemberInfo.m_nRoleId))
            {
                // The name lookup runs after UpdateMemberInfo, so the member who just joined is
                // already in the list when the name is fetched.
                string[] param = new string[2] { "", MyDanceGroupData.GetMemberNameById(rec.m_MemberInfo.m_nRoleId) };
                string hintStr = SystemTips.GetTipsContent("DanceGroup_MemberEnter", param);
                // Join and quit hints go to the System channel, while leave, kick and dismiss
                // hints go to the DanceGroup channel.
                ChatData.AddChatHint(ChatChannel.System, hintStr);
            }
        }
    }

    /// <summary>
    /// 舞团成员刷新
    /// </summary>
    void UpdateMyDanceGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupMember rec = msg as GameMsg_S2C_UpdateDanceGroupMember;

        if (rec != null)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            // This is the same main-player guard as in the add handler, but no hint is posted for
            // a plain update.
            if (null == player) return;

            MyDanceGroupData.UpdateMemberInfo(rec.m_MemberInfo);
        }
    }

    /// <summary>
    /// 舞团成员刷新
    /// </summary>
    void RemoveMyDanceGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_RemoveDanceGroupMember rec = msg as GameMsg_S2C_RemoveDanceGroupMember;

        // A null id list is ignored, and an empty list runs no iterations.
        if (rec != null && rec.m_nListRoleIDs != null)
        {
            for (int i = 0; i < rec.m_nListRoleIDs.Count; i++)
            {
                // A quit hint is posted for every listed member other than the main player.
                if (!CommonLogicData.IsMainPlayer(rec.m_nListRoleIDs[i]))
                {
                    //退出舞团成员
                    string[] param = new string[2] { "", MyDanceGroupData.GetMemberNameById(rec.m_nListRoleIDs[i]) };
                    string hintStr = SystemTips.GetTipsContent("DanceGroup_MemberQuit", param);
                    ChatData.AddChatHint(ChatChannel.System, hintStr);
                }
                // Removal follows the name lookup, so the name is read while the member is still
                // stored; the main player's own id is removed too, just without a hint.
                MyDanceGroupData.RemoveMemberInfo(rec.m_nListRoleIDs[i]);
            }
        }
    }

    /// <summary>
    /// 我的舞团申请列表刷新
    /// </summary>
    void UpdateApplyMember(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyRequestEnterDanceGroup rec = msg as GameMsg_S2C_NotifyRequestEnterDanceGroup;

        if (rec != null)
        {
            // The apply list entry from the message is handed over to MyDanceGroupData.
            MyDanceGroupData.UpdateApplyInfo(rec.m_ApplyInfo);
        }
    }

    /// <summary>
    /// 我的舞团申请列表刷新
    /// </summary>
    void RemoveApplyMember(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyRemoveRequestEnter rec = msg as GameMsg_S2C_NotifyRemoveRequestEnter;

        if (rec != null)
        {
            // Only the role id is sent, so the entry is removed by id.
            MyDanceGroupData.RemoveApplyInfo(rec.m_nRoleID);
        }
    }

    /// <summary>
    /// 舞团升级
    /// </summary>
    void DanceGroupUpgrade(GameMsgBase msg)
    {
        GameMsg_S2C_RequestUpgradeGroupResult rec = msg as GameMsg_S2C_RequestUpgradeGroupResult;
        // On result 0 the new level and the three new resource caps are applied exactly as the
        // server sent them.
        if (rec != null && 0 == rec.m_nResult)
        {
            MyDanceGroupData.UpgradeGroupLevel(rec.m_nCurLevel,rec.m_nNewMaxResA,rec.m_nNewMaxResB,rec.m_nNewMaxResC);
        }
    }

    void OnChangeNameRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestChangeDanceGroupNameResult rec = msg as GameMsg_S2C_RequestChangeDanceGroupNameResult;
        // On result 0 the name is changed to the new one; other codes show nothing.
        if (null != rec && 0 == rec.m_nResult)
        {
            MyDanceGroupData.ChangeGroupName(rec.m_strNewName);
        }
    }

    void OnInviteDanceGroupMemberResult(GameMsgBase msg)
    {
        GameMsg_S2C_InviteDanceGroupMemberResult rec = msg as GameMsg_S2C_InviteDanceGroupMemberResult;
        if (null != rec)
        {
            // The raw error code is cast to the enum; any value other than the three cases below,
            // success included, falls through and shows nothing.
            PrideLor.Client.Network.DanceGroup.EInviteDanceGroupMemberResult result = (PrideLor.Client.Network.DanceGroup.EInviteDanceGroupMemberResult)rec.m_nError;

            switch (result)
            {

                case EInviteDanceGroupMemberResult.EInviteDanceGroupMemberResult_InviteeHasGroup:

                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGroup_InviteMemberResult_InviteeHasGroup"),null);
                    break;
                case EInviteDanceGroupMemberResult.EInviteDanceGroupMemberResult_MaxCount:
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGroup_InviteMemberResult_MaxCount"), null);
                    break;

                case EInviteDanceGroupMemberResult.EInviteDanceGroupMemberResult_InCD:
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGroup_InviteMemberResult_InCD"), null);
                    break;
            }
        }
        else
            Debug.LogError("GameMsg_S2C_InviteDanceGroupMemberResult can't be null !");

    }

    void OnBeInvitedAsDanceGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_BeInvitedAsDanceGroupMember rec = msg as GameMsg_S2C_BeInvitedAsDanceGroupMember;
        if (null != rec)
        {
            // The tip text is left empty, and the invite details travel in paramYes so the
            // deferred notice can rebuild its text and the accept message.
            TipInfo tip = new TipInfo();
            tip.tips = string.Empty;
            tip.type = TipMsgType.DanceGroupInvitationAlert;
            // The order is inviter name, group name, then group id as a string;
            // ShowBeInvitedNotice reads them back by index 0, 1 and 2.
            string[] parm = new string[3]{rec.m_InviterName,rec.m_DanceGroupName,rec.m_DanceGroupId.ToString()};
            tip.paramYes = parm;

            // The tip text gets an empty first slot, then the inviter and the group name;
            // "ShowBeInvitedNotice" is passed by name and must match the method below.
            MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, SystemTips.GetTipsContent("DanceGroup_BeInvitedContent", new string[] {string.Empty,parm[0],parm[1] }),
                tip, this.gameObject, "ShowBeInvitedNotice");
        }
        else
            Debug.LogError("GameMsg_S2C_BeInvitedAsDanceGroupMember can't be null !");
    }

    void ShowBeInvitedNotice(object wndData)
    {
        // The direct cast throws for any other object type, while a null passes the cast and is
        // skipped by the check.
        TipInfo tip = (TipInfo)wndData;
        if (null != tip)
        {
            string[] parm = (string[])tip.paramYes;

            // The length check guards the three index reads below; an array of any other length
            // shows no box.
            if (parm.Length == 3)
            {
                // The Yes button sends the accept message and the No callback is empty, so
                // declining sends nothing to the server.
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("DanceGroup_BeInvitedContent", new string[] { string.Empty, parm[0], parm[1] }),
                    SystemTips.GetTipsContent("DanceGroup_AcceptInvitationText"),
                    () =>
                    {
                        try
                        {
                            // uint.Parse turns the id string back into a number; if parsing
                            // throws, SendMsg is never reached and the catch only logs the
                            // exception.
                            NetworkMgr.SendMsg(new GameMsg_C2S_AcceptDanceGroupMemberInvitation
                            {
                                m_DanceGroupId = uint.Parse(parm[2]),
                                m_InviterName = parm[0]
                            });
                        }
#pragma warning disable
                        catch (System.Exception e)
                        {
                            Debug.LogException(e);
                        }
#pragma warning restore
                    }, () =>
                    {

                    });
            }
        }
    }

    void OnAcceptDanceGroupMemberInvitationResult(GameMsgBase msg)
    {
        GameMsg_S2C_AcceptDanceGroupMemberInvitationResult rec = msg as GameMsg_S2C_AcceptDanceGroupMemberInvitationResult;
        if (null != rec)
        {
            // This uses the same pattern as the invite result: the code is cast to the enum, and
            // unlisted values show nothing.
            EAcceptDanceGroupMemberResult result = (EAcceptDanceGroupMemberResult)rec.m_nError;

            switch (result)
            {

                case EAcceptDanceGroupMemberResult.EAcceptDanceGroupMemberResult_GroupNotExist:

                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGruop_AcceptInvitationResult_GroupNotExist"), null);
                    break;
                case EAcceptDanceGroupMemberResult.EAcceptDanceGroupMemberResult_MaxCount:
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGroup_AcceptInvitationResult_MaxCount"), null);
                    break;

                case EAcceptDanceGroupMemberResult.EAcceptDanceGroupMemberResult_HasGroup:
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGroup_AcceptInvitationResult_HasGroup"), null);
                    break;
            }
        }
        else
            Debug.LogError("GameMsg_S2C_AcceptDanceGroupMemberInvitationResult can't be null !");
    }

    void OnGetCoupleApply(GameMsgBase msg)
    {
        GameMsg_S2C_GetCoupleApply rec = msg as GameMsg_S2C_GetCoupleApply;

        if (rec != null)
        {
            //判断对方是否在拉黑列表，如果已被拉黑，直接拒绝
            bool inBlacklist = FriendData.IsInBlackList(rec.m_RoleId);
            // A requester on the blacklist never sees a dialog; instead a refusal is sent later by
            // the coroutine.
            if (!inBlacklist)
            {
                CoupleApplyResData data = new CoupleApplyResData();
                data.m_IsResult = false;
                data.m_RoleId = rec.m_RoleId;
                data.m_RoleName = rec.m_RoleName;
                // m_IsResult false marks this as an incoming request; the same ui_couple_accept
                // panel also shows replies, where it is true.
                MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_couple_accept, data, data.m_RoleName);
            }
            else
            {
                StartCoroutine(RefuseCoupleApply(rec));
            }
        }
    }

    /// <summary>
    /// The refusal is sent three seconds after the request, using reason index 1. The coroutine
    /// runs on this MonoBehaviour, so Unity stops it if the object is destroyed or deactivated
    /// before then.
    /// </summary>
    IEnumerator RefuseCoupleApply(GameMsg_S2C_GetCoupleApply applyInfo)
    {
        yield return new WaitForSeconds(3);
        NetworkMgr.SendMsg(new GameMsg_C2S_RefuseCoupleApply 
        { 
            m_RoleId = applyInfo.m_RoleId,
            m_Reason = CoupleData.GetRefuseReason(1)
        });
    }

    void OnGetCoupleReply(GameMsgBase msg)
    {
        GameMsg_S2C_GetCoupleReply rec = msg as GameMsg_S2C_GetCoupleReply;
        if (rec != null)
        {
            // Couple info is only built when the reply agrees; a refusal still reaches the panel
            // below with its reason.
            if (rec.m_Agree)
            {
                PrideLor.Client.Network.Couple.CoupleInfo newCoupleInfo = new PrideLor.Client.Network.Couple.CoupleInfo();
                newCoupleInfo.m_CoupleRoleId = rec.m_RoleId;
                newCoupleInfo.m_CoupleName = rec.m_RoleName;
                newCoupleInfo.m_CoupleDate = rec.m_CoupleDate;
				newCoupleInfo.m_nSmallRoleId = rec.m_nSmallRoleId;
                CoupleData.BeCouple(newCoupleInfo, rec.m_PairId);
            }

            //显示
            CoupleApplyResData data = new CoupleApplyResData();
            // m_IsResult true tells the shared panel this is a reply, so it also reads m_IsAgree
            // and m_Reason.
            data.m_IsResult = true;
            data.m_RoleId = rec.m_RoleId;
            data.m_RoleName = rec.m_RoleName;
            data.m_IsAgree = rec.m_Agree;
            data.m_Reason = rec.m_Reason;
            MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_couple_accept, data, data.m_RoleName);
        }
    }

    /// <summary>
    /// This builds the couple info the same way as the agree path of OnGetCoupleReply.
    /// </summary>
    private void OnAcceptSuc(GameMsgBase msg)
    {
        GameMsg_S2C_AcceptCoupleRequestSuc rece = msg as GameMsg_S2C_AcceptCoupleRequestSuc;
        if (rece != null)
        {
            PrideLor.Client.Network.Couple.CoupleInfo newCoupleInfo = new PrideLor.Client.Network.Couple.CoupleInfo();
            newCoupleInfo.m_CoupleRoleId = rece.m_RoleId;
            newCoupleInfo.m_CoupleName = rece.m_RoleName;
            newCoupleInfo.m_CoupleDate = rece.m_CoupleDate;
			newCoupleInfo.m_nSmallRoleId = rece.m_nSmallRoleId;
            CoupleData.BeCouple(newCoupleInfo, rece.m_PairId);
        }
    }

    void NotifyBeSeparated(GameMsgBase msg)
    {
        string title = string.Empty;
        string tips = string.Empty;
        // The married flag picks the texts: a married couple gets the divorce title and text, any
        // other couple gets the separation ones, and both put the partner name in the second slot.
        if (CoupleData.m_MyCoupleInfo.m_HasMarried)
        {
            title = SystemTips.GetTipsContent("Couple_DivorceNoticTitle");
            tips = SystemTips.GetTipsContent("Couple_DivorceNotic", new string[] { "", CoupleData.m_MyCoupleInfo.m_CoupleName });
        }
        else
        {
            title = SystemTips.GetTipsContent("Couple_SeparateNoticTitle");
            tips = SystemTips.GetTipsContent("Couple_SeparateNotic", new string[] { "", CoupleData.m_MyCoupleInfo.m_CoupleName });
        }

        TipInfo tipInfo = new TipInfo();
        tipInfo.tips = tips;
        tipInfo.type = TipMsgType.SelfWeddingAlert;
        // The married flag and partner name are read before BeSeparate is called on the next line.
        MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, title, tipInfo, this.gameObject, "ShowSeparateNotic");
        CoupleData.BeSeparate();
    }

    /// <summary>
    /// When our own separation request succeeds, the couple data is reset without any notice.
    /// </summary>
    void RequestSeparateSuc(GameMsgBase msg)
    {
        CoupleData.BeSeparate();
    }

    void ShowSeparateNotic(object wndData)
    {
        // The OK box shows the text that was stored in TipInfo.tips when the notice was queued.
        TipsBoxMgr.ShowOKTipsBox((wndData as TipInfo).tips, null);
    }

    void RefreshCoupleIntimacy(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateCoupleIntimacy rec = msg as GameMsg_S2C_UpdateCoupleIntimacy;
        if (rec != null)
        {
            // The new intimacy value is passed on as received.
            CoupleData.UpdateIntimacy(rec.m_NewIntimacy);
        }
    }

    void RefreshCoupleTitle(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateCoupleTitle rec = msg as GameMsg_S2C_UpdateCoupleTitle;
        if (rec != null)
        {
            // The title and the intimacy are updated in a single call.
            CoupleData.UpdateCoupleTitle(rec.m_NewTitle, rec.m_NewIntimacy);
        }
    }

    void RefreshCoupleName(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateCoupleName rec = msg as GameMsg_S2C_UpdateCoupleName;
        if (rec != null)
        {
            // The new couple name is passed on as received.
            CoupleData.UpdateCoupleName(rec.m_NewName);
        }
    }

    void UpdateCoupleLoveDeclaration(GameMsgBase msg)
    {
    }

    void PerpareWeddingRemind(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyWeddingPerpare rec = msg as GameMsg_S2C_NotifyWeddingPerpare;

        if (rec != null)
        {
            string notice = string.Empty;
            string tips = string.Empty;
            // Besides the existing note, only the non-zero branch builds its notice from the date,
            // line name and room number.
            if (rec.m_Time == 0)  //time==0则为消耗币预约
            {
                notice = SystemTips.GetTipsContent("Couple_WeddingEndRemind");
                tips = SystemTips.GetTipsContent("Couple_WeddingPerpareRemind");
            }
            else  //返回时间不为0是由WEB扣除点券预约
            {
                // The time value is cast to int, converted with GetDateTimeByInt32From1970 and
                // formatted as yyyy-MM-dd.
                string time = CommonFunc.GetDateTimeByInt32From1970((int)rec.m_Time).ToString("yyyy-MM-dd");
                // D3 pads the room id to three digits, so room 7 appears as 007 and room 123 stays
                // 123.
                notice = SystemTips.GetTipsContent("Couple_Perare", new string[] { "", time, rec.m_strLineName, rec.m_RoomId.ToString("D3") });
                tips = SystemTips.GetTipsContent("Couple_WeddingPerpareRemind");
            }
            
            TipInfo tipInfo = new TipInfo();
            tipInfo.tips = notice;
            tipInfo.type = TipMsgType.SelfWeddingAlert;
            // tips becomes the message box title and notice its body; "ShowWeddingRemind" is
            // matched by name to the method below.
            MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, tips, tipInfo, this.gameObject, "ShowWeddingRemind");
        }
    }

    void ShowWeddingRemind(object wndData)
    {
        // The OK box shows the notice text that was stored in the TipInfo.
        TipsBoxMgr.ShowOKTipsBox((wndData as TipInfo).tips, null);
    }

    void StartWedding(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyWeddingStart rec = msg as GameMsg_S2C_NotifyWeddingStart;

        if (rec != null)
        {
            //标记主角修改为已结婚状态
            if (CommonLogicData.IsMainPlayer(rec.m_GroomId) || CommonLogicData.IsMainPlayer(rec.m_Brideid))
            {
                CoupleData.BeMarried(rec.m_WeddingDate);
            }
            // The remaining time is reset and the bless value stored before the scene switch is
            // requested.
            MyWeddingRoomData.m_WeddingTimeRemain = 0f;
            //设置祝福值
            MyWeddingRoomData.m_nBlessValue = rec.m_BlessValue;
            // The in-room scene is chosen using the wedding type already stored in
            // MyWeddingRoomData.
            PrideLor.Client.Logic.Scene.SceneSwitchMgr.TrySwitch(new WeddingInRoomSceneSwitch(MyWeddingRoomData.m_WeddingType));
        }
    }

    private void EnterWeddingRoom(GameMsgBase msg)
    {
        GameMsg_S2C_EnterWeddingRoomSuc rec = msg as GameMsg_S2C_EnterWeddingRoomSuc;

        if (rec != null)
        {
            // FriendFollowQuitCheck is called before the scene switch to the wedding room.
            FriendFollowQuitCheck();
            // The outer room scene switch is given the room info from the message.
            SceneSwitchMgr.TrySwitch(new WeddingOutRoomSceneSwitch(rec.m_RoomInfo));
        }
    }

    private void QuitWeddingRoom(GameMsgBase msg)
    {
        GameMsg_S2C_QuitWeddingRoomSuc rec = msg as GameMsg_S2C_QuitWeddingRoomSuc;
        if (rec != null)
        {
			// TrySwitch receives MyWeddingRoomData.QuitRoom as a method group, together with the
			// hall id from the message.
			SceneSwitchMgr.TrySwitch(MyWeddingRoomData.QuitRoom, rec.m_HallId);
        }
    }

    private void EnterWeddingPlayer(GameMsgBase msg)
    {
        GameMsg_S2C_EnterWeddingPlayer rec = msg as GameMsg_S2C_EnterWeddingPlayer;
        if (rec != null)
        {
			 // The coroutine is started on MainCoroutine.mainCoroutine rather than on this object,
			 // so its lifetime is not tied to this MonoBehaviour.
			 MainCoroutine.mainCoroutine.StartCoroutine(MyWeddingRoomData.EnterPlayer(rec.m_PlayerInfo));
        }
    }

    private void QuitWeddingPlayer(GameMsgBase msg)
    {
        GameMsg_S2C_QuitWeddingPlayer rec = msg as GameMsg_S2C_QuitWeddingPlayer;
        if (rec != null)
        {
            // Only the id of the player who quit is needed to remove them.
            MyWeddingRoomData.QuitPlayer(rec.m_QuitPlayerId);
        }
    }

    /// <summary>
    /// 被踢出
    /// </summary>
    /// <param name="msg"></param>
    private void KickWeddingPlayerSuc(GameMsgBase msg)
    {
        GameMsg_S2C_KickWeddingPlayerSuc rec = msg as GameMsg_S2C_KickWeddingPlayerSuc;
        if (rec != null)
        {
            // A kick is handled locally the same way as a voluntary quit: the role id is passed to
            // QuitPlayer.
            MyWeddingRoomData.QuitPlayer(rec.m_RoleId);
        }
    }

    private void ChangeWeddingRoomPwd(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeWeddingRoomPwdSuc rec = msg as GameMsg_S2C_ChangeWeddingRoomPwdSuc;
        if (rec != null)
        {
            // The new password is stored as received.
            MyWeddingRoomData.ChangeWeddingRoomPwd(rec.m_NewPwd);
        }
    }
    /// <summary>
    /// 修改角色类型成功
    /// </summary>
    /// <param name="msg"></param>
    private void SetWeddingPlayerType(GameMsgBase msg)
    {
        GameMsg_S2C_SetWeddingPlayerTypeSuc rec = msg as GameMsg_S2C_SetWeddingPlayerTypeSuc;
        if (rec != null)
        {
            // The confirmation of our own change applies the same update as the notify handler
            // below.
            MyWeddingRoomData.SetWeddingPlayerType(rec.m_RoleId, rec.m_PlayerType);
        }
    }

    /// <summary>
    /// 角色修改类型
    /// </summary>
    /// <param name="msg"></param>
    private void ChangeWeddingPlayerType(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyChangeWeddingPlayerType rec = msg as GameMsg_S2C_NotifyChangeWeddingPlayerType;
        if (rec != null)
        {
            // A change made by someone else updates the local data through the same call as the
            // confirmation above.
            MyWeddingRoomData.SetWeddingPlayerType(rec.m_RoleId, rec.m_PlayerType);
        }
    }

    /// <summary>
    /// 婚礼厅状态是否有效（主持人退出）
    /// </summary>
    /// <param name="msg"></param>
    private void WeddingRoomStateChange(GameMsgBase msg)
    {
        GameMsg_S2C_WeddingRoomStateChanged rec = msg as GameMsg_S2C_WeddingRoomStateChanged;
        if (rec != null)
        {
            // Only a switch to invalid is acted on; a message saying the room is valid is ignored.
            if (rec.m_IsValid == false)
                MyWeddingRoomData.WeddingRoomNotValid();
        }

    }
}
