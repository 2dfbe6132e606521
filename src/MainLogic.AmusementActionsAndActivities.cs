/*
 * Handles server replies and native callbacks for the main logic: amusement-room actions and
 * events, recruit invitations, installer download, dance group data, newcomer sign rewards,
 * anti-addiction tips, UC VIP rewards, recompense rewards, recharge reward rules, room colour,
 * renames and player location. The amusement handlers share one rule: while
 * AmusementData.m_IsCreatingRoom is set, incoming actions, poses and events are stored in
 * AmusementData lists or its event dictionary instead of being applied to the scene. Handlers that
 * read message fields first cast the GameMsgBase with 'as' and do nothing when the cast gives
 * null. Results usually land in static data holders such as AmusementData, MyDanceGroupData,
 * RecruitData, UCVIPData or ChargeData before UIMgr.ShowUISync opens the matching window.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Quest;
using PrideLor.Client.Network.Amusement;
using AmusementActionParamType = PrideLor.Client.Network.Amusement.AmusementAction;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Charge;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.AntiAddictionTip;
using PrideLor.Client.Logic.ExtraRes;
using PrideLor.Client.Network.AntiAddictionTip;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.VIP;


public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// Branches on m_ActionType. Pose, StopPose, UseItem and StopUseItem are queued in m_ActionList
    /// during room creation and applied at once otherwise. GetRequest is an invitation from another
    /// role. Any other action type is ignored.
    /// </summary>
    private void OnDoActionSucNormal(GameMsgBase msg)
    {
        GameMsg_S2C_DoAmusementActionSuc doActionSuc = msg as GameMsg_S2C_DoAmusementActionSuc;

        if (doActionSuc != null)
        {
            if (doActionSuc.m_ActionType == AmusementActionParamType.Pose)
            {
                // Each branch uses a direct cast, so an m_Param that is not the parameter class
                // matching m_ActionType throws InvalidCastException instead of being skipped.
                AmusementActionParam_Pose param = (AmusementActionParam_Pose)(doActionSuc.m_Param);

                if (AmusementData.m_IsCreatingRoom)
                {
                    AmusementData.m_ActionList.Add(param);
                }
                else
                {
                    AmusementData.DoActionPose(param.m_RoleID, param.m_PoseAniID);
                }
            }
            else if (doActionSuc.m_ActionType == AmusementActionParamType.StopPose)
            {
                AmusementActionParam_StopPose param = (AmusementActionParam_StopPose)(doActionSuc.m_Param);

                if (AmusementData.m_IsCreatingRoom)
                {
                    AmusementData.m_ActionList.Add(param);
                }
                else
                {
                    AmusementData.StopActionPose(param.m_RoleID);
                }
            }
            else if (doActionSuc.m_ActionType == AmusementActionParamType.UseItem)
            {
                AmusementActionParam_UseItem param = (AmusementActionParam_UseItem)(doActionSuc.m_Param);

                // Item-use state is recorded before the creating-room check, so it stays current
                // even when the visible action is only queued.
                AmusementData.RecordItemUseState(param.m_RoleID, param.m_ItemIndex);

                if (AmusementData.m_IsCreatingRoom)
                {
                    AmusementData.m_ActionList.Add(param);
                }
                else
                {
                    AmusementData.DoActionUseItem(param.m_RoleID,
                                                  param.m_ItemIndex,
                                                  param.m_PartnerType,
                                                  param.m_Duration,
                                                  param.m_bIsInviter);
                }
            }
            else if (doActionSuc.m_ActionType == AmusementActionParamType.StopUseItem)
            {
                AmusementActionParam_StopUseItem param = (AmusementActionParam_StopUseItem)(doActionSuc.m_Param);

                // The use state is removed before the creating-room check for the same reason,
                // keeping the record in step with the server while the animation waits.
                AmusementData.RemoveItemUseState(param.m_RoleID);

                if (AmusementData.m_IsCreatingRoom)
                {
                    AmusementData.m_ActionList.Add(param);
                }
                else
                {
                    AmusementData.StopActionUseItem(param.m_RoleID);
                }
            }
            else if (doActionSuc.m_ActionType == AmusementActionParamType.GetRequest)
            {
                AmusementActionParam_GetRequest param = (AmusementActionParam_GetRequest)(doActionSuc.m_Param);

                // A blacklisted inviter gets an automatic refusal after a delay instead of a
                // confirm box, so the player never sees the request.
                bool bIsBlackList = FriendData.IsInBlackList(param.m_RoleID);

                if (bIsBlackList)
                {
                    StartCoroutine(RefuseBlackInAmusement(param));
                }
                else
                {
                    // The whole request param goes with the confirm box as its payload, and the
                    // inviter's name fills the box text.
                    MsgBoxData.AddMsg(MsgBoxInfoType.CONFIRM, UIFlag.ui_amusementinvitedevice, param, param.m_RoleName);
                }
            }
        }
    }

    /// <summary>
    /// Device use on the cat walk. It only acts while RoomType is Normal, and m_bLeave picks stop
    /// over start.
    /// </summary>
    private void OnDoActionSucCatWalk(GameMsgBase msg)
    {
        GameMsg_S2C_GroupAmuse_DoDeviceSuc doActionSuc = msg as GameMsg_S2C_GroupAmuse_DoDeviceSuc;

        if (doActionSuc != null && RoomData.RoomType == CreateRoomType.Normal)
        {
            if (!doActionSuc.m_bLeave)
            {
                // The device ID fills the item index slot. DoActionUseItem then gets partner type
                // 0, duration 0 and false for the inviter flag, since this message carries none of
                // them.
                AmusementData.RecordItemUseState(doActionSuc.m_nRoleID, doActionSuc.m_nDeviceID);

                if (AmusementData.m_IsCreatingRoom)
                {
                    // The whole message is queued in m_ActionListCatWalk, not in m_ActionList, so
                    // the two sources of device actions are stored apart.
                    AmusementData.m_ActionListCatWalk.Add(doActionSuc);
                }
                else
                {
                    AmusementData.DoActionUseItem(doActionSuc.m_nRoleID,
                                                  doActionSuc.m_nDeviceID,
                                                  0,
                                                  0,
                                                  false);
                }
            }
            else
            {
                AmusementData.RemoveItemUseState(doActionSuc.m_nRoleID);

                if (AmusementData.m_IsCreatingRoom)
                {
                    AmusementData.m_ActionListCatWalk.Add(doActionSuc);
                }
                else
                {
                    AmusementData.StopActionUseItem(doActionSuc.m_nRoleID);
                }
            }
        }
    }

    /// <summary>
    /// A pose ID of 0 means the pose stops, and any other value starts that pose.
    /// </summary>
    private void OnDoPoseSucCatWalk(GameMsgBase msg)
    {
        GameMsg_S2C_GroupAmuse_PosedSuc doActionSuc = msg as GameMsg_S2C_GroupAmuse_PosedSuc;

        if (doActionSuc != null)
        {
            if (doActionSuc.m_nPoseID != 0)
            {
                if (AmusementData.m_IsCreatingRoom)
                {
                    AmusementData.m_PoseListCatWalk.Add(doActionSuc);
                }
                else
                {
                    AmusementData.DoActionPose(doActionSuc.m_nRoleID, doActionSuc.m_nPoseID);
                }
            }
            else
            {
                if (AmusementData.m_IsCreatingRoom)
                {
                    // Both branches queue the same message type, so whatever reads
                    // m_PoseListCatWalk must check m_nPoseID again to tell a start from a stop.
                    AmusementData.m_PoseListCatWalk.Add(doActionSuc);
                }
                else
                {
                    AmusementData.StopActionPose(doActionSuc.m_nRoleID);
                }
            }
        }
    }

    /// <summary>
    /// Runs as a coroutine on this component. Unity stops it if the component is destroyed or its
    /// GameObject is deactivated during the wait, and then no refusal is sent.
    /// </summary>
    IEnumerator RefuseBlackInAmusement(AmusementActionParam_GetRequest param)
    {
        // Waits three seconds before refusing, so the reply to the inviter is not instant.
        yield return new WaitForSeconds(3);

        // The refusal echoes the request's role ID and item index with m_Accept false, so the
        // server can match it to the pending invitation.
        AmusementActionParam_Response responseParam = new AmusementActionParam_Response();

        responseParam.m_Accept = false;
        responseParam.m_RoleID = param.m_RoleID;
        responseParam.m_ItemIndex = param.m_ItemIndex;

        // The outgoing action type is read from the response param itself, so the message type and
        // its payload cannot disagree.
        NetworkMgr.SendMsg(new GameMsg_C2S_DoAmusementAction
            {
                m_ActionType = responseParam.ActionType,
                m_Param = responseParam
            });
    }

    /// <summary>
    /// During room creation, events are kept in m_EventDic by event ID and only the latest param
    /// per ID survives. For example, two notices with ID 5 leave only the second param stored.
    /// </summary>
    private void OnAmusementEvent(GameMsgBase msg)
    {
        GameMsg_S2C_AmusementEventNotic eventNotice = msg as GameMsg_S2C_AmusementEventNotic;

        if (eventNotice != null)
        {
            if (AmusementData.m_IsCreatingRoom)
            {
                if(AmusementData.m_EventDic.ContainsKey(eventNotice.m_EventID))
                {
                    AmusementData.m_EventDic[eventNotice.m_EventID] = eventNotice.m_Param;
                }
                else
                {
                    AmusementData.m_EventDic.Add(eventNotice.m_EventID, eventNotice.m_Param);
                }
            }
            else if (CSceneBehaviour.Current != null)
            {
                // Outside room creation, the param goes to the current scene's SetAmusementEvent
                // by name. DontRequireReceiver means a scene without that method ignores it
                // silently, and with no current scene the event is dropped.
                CSceneBehaviour.Current.SendMessage("SetAmusementEvent", eventNotice.m_Param, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OnBindInvitationInfoSuc(GameMsgBase bMsg)
    {
        // Success carries no data that is read here. Only a fixed tip is shown.
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recruit_InviteeRewardContent"));
    }
    private void OnBindInvitationInfoFail(GameMsgBase bMsg)
    {
        GameMsg_S2C_BindInvitationCodeFail msg = bMsg as GameMsg_S2C_BindInvitationCodeFail;
        if (msg != null)
        {
            // The server's error string is used as a tips key, not shown as raw text.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msg.m_strError));
        }
    }


    private void OnGetInvitationInfoSuc(GameMsgBase bMsg)
    {
        GameMsg_S2C_GetInvitationInviterInfoSuc msg = bMsg as GameMsg_S2C_GetInvitationInviterInfoSuc;
        if (msg != null)
        {
            // The recruit data is stored before the recruit window opens, so the window reads
            // filled data.
            RecruitData.SerializableRecruit(msg);
            UIMgr.ShowUISync(UIFlag.ui_recruit, null);
        }
    }

    private void OnGetInvitationInfoFail(GameMsgBase bMsg)
    {
        GameMsg_S2C_GetInvitationInviterInfoFail msg = bMsg as GameMsg_S2C_GetInvitationInviterInfoFail;
        if (msg != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msg.m_strError));
        }
    }

    private void OnGetInvitationRewardSuc(GameMsgBase bMsg)
    {
        GameMsg_S2C_GetInvitationInviterRewardSuc msg = bMsg as GameMsg_S2C_GetInvitationInviterRewardSuc;
        if (msg != null)
        {
            // m_nType is cast straight to RecruitRewardType. Any value other than Acclumulate
            // gets the cycle text.
            RecruitRewardType currType = ((RecruitRewardType)msg.m_nType);
            // The reward level is marked HaveReward before the tip appears, whatever type the cast
            // produced.
            RecruitData.UpdateRewardInfo(currType, msg.m_nLevel, RecruitRewardFlag.HaveReward);
            if (currType == RecruitRewardType.Acclumulate)
            {
                // The tip arguments put an empty string first and the cumulative value second, the
                // same layout the other GetTipsContent calls in this file use.
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recruit_InviteRewardContent_Accumulate", new string[] { string.Empty, msg.m_Cmulation.ToString() }));
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recruit_InviteRewardContent_Cycle", new string[] { string.Empty, msg.m_Cmulation.ToString() }));
            }
        }
    }

    private void OnGetInvitationRewardFail(GameMsgBase bMsg)
    {
        GameMsg_S2C_GetInvitationInviterRewardFail msg = bMsg as GameMsg_S2C_GetInvitationInviterRewardFail;
        if (msg != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msg.m_strError));
        }
    }

    void OnUpgradeInstanller(GameMsgBase msg)
    {
        // Offers the installer download with the package size in the text. Only the yes choice has
        // a callback. The no callback is null.
        GameExitControl.ShowYesNoBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, CommonValue.PackageSize }), OnDownPackageCallBk, null);

    }

    private void OnDownPackageCallBk()
    {
        // Starts the package download. OnPackageDownloaded or OnPackageDownloadCanceled handle the
        // string result that comes back.
        PAutoUpdateLogic.DownloadPackage();
    }

   

    private void OnGetMyDanceGroupInfo(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupInfo msgInfo = msg as GameMsg_S2C_DanceGroupInfo;
        if (msgInfo != null)
        {
            // m_ClickPlace decides what happens next. The fan runway place sends an enter request,
            // ROOM switches to the amusement room scene, and any other value stores the group
            // info. In the first two cases this message's group data is not stored here.
            switch (msgInfo.m_ClickPlace)
            {
                case (byte)MyDanceGroupEnterPlaceType.CUTE_FAN_RUN_WAY:
                    {
                        NetworkMgr.SendMsg(new GameMsg_C2S_TShow_Enter());
                    }
                    break;
                case (byte)MyDanceGroupEnterPlaceType.ROOM:
                    {
                        SceneSwitchMgr.TrySwitch(new AmusementRoomSceneSwitch());
                    }
                    break;
                default:
                    {
                        // Runs on the shared MainCoroutine instead of on this component, because
                        // storing the data has to wait for the main player.
                        MainCoroutine.mainCoroutine.StartCoroutine(_InitMyDanceGroupInfo(msgInfo));
                    }
                    break;
            }
        }
    }


    private void OnSelectDanceGroupTuanhui(GameMsgBase msg)
    {
        MyDanceGroupData.SerializeDanceGroupTuanhuiLockState(msg);
    }

    private void OnUnlockDanceGroupTuanhui(GameMsgBase msg)
    {
        MyDanceGroupData.SerializeDanceGroupTuanhuiUnlock(msg);
    }
    private void OnDanceGroupActivityStarGetInfo(GameMsgBase msg)
    {
        MyDanceGroupData.SerializeDanceGroupActivityInfo(msg);
    }
    private void OnDanceGroupAcitivityAddPower(GameMsgBase msg)
    {
        MyDanceGroupData.SerializeDanceGroupActivityAddPower(msg);
    }
    private void DanceGroupActivityAddPowerNotify(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupActivityStarAddPowerNotify notifyMsg = msg as GameMsg_S2C_DanceGroupActivityStarAddPowerNotify;
        if (notifyMsg != null)
        {
            // The star level and power value are written straight into the stored activity info,
            // overwriting whatever the last full refresh put there.
            MyDanceGroupData.m_activityInfo.m_nStarLevel = notifyMsg.m_nStarLevel;
            MyDanceGroupData.m_activityInfo.m_nCurrentPowerValue = notifyMsg.m_nCurrentValue;
        }
    }
    private void DanceGroupActivityStarOpenPacketResult(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupActivityStarOpenPacketResult notifyMsg = msg as GameMsg_S2C_DanceGroupActivityStarOpenPacketResult;
        if (notifyMsg != null)
        {
            // Opened star levels are appended with no duplicate check, so the same level sent
            // twice appears twice in the list.
            MyDanceGroupData.m_activityInfo.m_openPacketList.Add( notifyMsg.m_nStarLevel);
        }
    }
    private void DanceGroupGetRecordsResult(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupGetRecrodsResult notifyMsg = msg as GameMsg_S2C_DanceGroupGetRecrodsResult;
        if (notifyMsg != null)
        {
            // Both the records result and the day-change notice refresh the record list through
            // the same serializer.
            MyDanceGroupData.SerializeDanceGroupRecords(notifyMsg.m_recordList);
        }
    }
    private void DanceGroupAddRecordsNotify(GameMsgBase msg)
    {
        MyDanceGroupData.AddRecord(msg);
    }
    private void DanceGroupChangeDayNotify(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupChangeDayNotify notifyMsg = msg as GameMsg_S2C_DanceGroupChangeDayNotify;
        if (notifyMsg != null)
        {
            MyDanceGroupData.SerializeDanceGroupRecords(notifyMsg.m_recordList);
        }
    }

    /// <summary>
    /// Polls once per frame until CommonLogicData.MainPlayer exists, then stores the group data.
    /// The flag is set only after that, so it never reads true while the data is still missing.
    /// </summary>
    IEnumerator _InitMyDanceGroupInfo(GameMsg_S2C_DanceGroupInfo msg)
    {
        while (CommonLogicData.MainPlayer == null)
        {
            yield return null;
        }
        MyDanceGroupData.SerializeMyDanceGroup(msg);
        hasRecMyDanceGroupData = true;
    }

    void OnPackageDownloaded(string rt)
    {
        // Records a named analytics event when the package finishes. The string argument is not
        // used.
        GlobalFunc.SendUmengEventName("SmallToBig");
        if (SystemSetting.IsExtraDownLoadOpened())
        {
            // Extra resources are handled only when the setting allows extra downloads. Otherwise
            // nothing further happens here.
            MainCoroutine.mainCoroutine.StartCoroutine(ExtraResLogic.Instance.OnFinishDownload());
        }
    }

    void OnPackageDownloadCanceled(string str)
    {
        // The cancel string is passed on unchanged to ExtraResLogic.
        ExtraResLogic.Instance.OnCancelDownload(str);
    }

    void OnFresherAllSignReward(GameMsgBase msg)
    {
        // Reads the sign reward from locally stored activity data, not from the message. A null
        // result shows nothing.
        FresherRewardInfo FresherInfo = AllActivityData.m_FresherRewardDataInfo.GetAllSignReward();

        if (FresherInfo != null)
        {
            string title = SystemTips.GetTipsContent("VipReward_Type_2");
            string content = SystemTips.GetTipsContent("RewardWithVip_Content");
            // The seven-sign type is passed as a byte so the VIP reward window can tell which
            // reward kind it shows.
            byte vipRewardType = (byte)RewardWithVipType.SevenSign;

            RewardWithVipWndParam param = new RewardWithVipWndParam(title, content, vipRewardType);

            param.SetReward(FresherInfo.m_ListReward);

            UIMgr.ShowUISync(UIFlag.ui_rewardwithvip, param);
        }
    }

    private void OnMessageSinaWeibo(string strParam)
    {
    }




    void OnAntiAddictionTip(GameMsgBase msg)
    {
        GameMsg_S2C_AntiAddictionTip recMsg = msg as GameMsg_S2C_AntiAddictionTip;
        if (recMsg != null)
        {
            // Tips are ignored entirely once the player is legalized.
            if (!AntiAddictionData.HasLegalize)
            {
                if (AntiAddictionData.HasEnterWorld)
                {
                    // After entering the world the tip shows right away as a toast and as a system
                    // chat hint.
                    DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(recMsg.m_strTipText, 4);

                    ChatData.AddChatHint(ChatChannel.System,recMsg.m_strChatTipsText);
                }
                else
                {
                    // Before entering the world both texts are stored and NeedShowTips is set, so
                    // they can be shown later.
                    AntiAddictionData.NeedShowTips = true;

                    AntiAddictionData.AntiAddictionTips = recMsg.m_strTipText;

                    AntiAddictionData.ChatAntiAddictionTips = recMsg.m_strChatTipsText;
                }
            }
        }
    }
    void OnAntiAddictionCallBack(string str)
    {
        Debug.Log("MainLogic OnAntiAddictionCallBack AdultStr :" + str);
        byte IsAdult = 0;
        // The native side sends the adult flag as text. Anything that is not a whole number from 0
        // to 255, such as "yes", "-1" or "256", fails TryParse and is ignored. For example, "1"
        // sets the local value to 1 and sends 1 to the server.
        if (byte.TryParse(str,out IsAdult))
        {
            AntiAddictionData.SetLegalizeValue(IsAdult);

            GameMsg_C2S_SynAdult msg = new GameMsg_C2S_SynAdult();
            msg.m_nAdult = IsAdult;
            Debug.Log("MainLogic OnAntiAddictionCallBack  send to Sever adult :" + IsAdult);
            NetworkMgr.SendMsg(msg);
        }
    }

    void OnGetRatingNotification(GameMsgBase msg)
    {
    }
    void OnMessageNoPushNotification()
    {
    }

    void OnGetUCVIPStateSuc(GameMsgBase msg)
    {
        GameMsg_S2C_UCVIPStateSuc recvMsg = msg as GameMsg_S2C_UCVIPStateSuc;
        if (recvMsg != null)
        {
            // The state list is stored before the reward window opens, so the window reads fresh
            // data.
            UCVIPData.getInstance().Serialize(recvMsg.ucvipMsgs);

            UIMgr.ShowUISync(UIFlag.ui_ucvipreward, null);
        }
    }
    void OnGetUCVIPStateFail(GameMsgBase msg)
    {
        GameMsg_S2C_UCVIPStateFail recvMsg = msg as GameMsg_S2C_UCVIPStateFail;
        if (recvMsg != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(recvMsg.errorStr));
        }
    }
    void OnGetUCVIPDetailSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetUCVIPRewardDetailSuc recvMsg = msg as GameMsg_S2C_GetUCVIPRewardDetailSuc;
        if(recvMsg != null)
        {
            // One list object feeds both the data refresh and the reward window.
            List<RewardItemElem> rewardList = recvMsg.rewardItems;
            //更新奖励状态
            UCVIPData.getInstance().RefreshVIPItem(recvMsg.mLevel, recvMsg.lowLevel, rewardList);


            RewardWndParam param = new RewardWndParam();

            // The levels become strings by joining them with string.Empty. For example, mLevel 3
            // and lowLevel 1 give { "3", "1" }.
            string[] reservedParam = new string[2] { recvMsg.mLevel + string.Empty, recvMsg.lowLevel + string.Empty };
            param.m_ReservedData = reservedParam;
            
            param.m_type = RewardWndType.UCVIPReward;

            param.SetReward(rewardList);

            UIMgr.ShowUISync(UIFlag.ui_reward, param);
        }
    }
    void OnGetUCVIPDetailFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetUCVIPRewardDetailFail recvMsg = msg as GameMsg_S2C_GetUCVIPRewardDetailFail;
        if (recvMsg != null)
        {
	        // The waiting indicator is stopped before the error tip is shown.
	        MsgWaitMgr.StopWaiting();

	        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(recvMsg.errorStr));
        }
    }

    void OnGetUCVIPExpRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetUCVIPRewardSuc recvMsg = msg as GameMsg_S2C_GetUCVIPRewardSuc;
        if(recvMsg != null)
        {
            UCVIPData.getInstance().RefreshVIPItem(recvMsg.mLevel, UCVIPRewardStatus.HaveReward);//已领取

            // The fixed tip confirms that this level's reward was claimed.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("UcVIPReward_Already"));
        }
    }
    //更新活动回馈领取奖励
    void OnGetRecompenstateRes(GameMsgBase msg)
    {
        GameMsg_S2C_GetRecompenstateSuc data = msg as GameMsg_S2C_GetRecompenstateSuc;

        // The open flag is cleared before the null check, so a reply that fails the cast still
        // clears it. The fail handler does the same.
        RecompenstateData.m_IsOpen = false;
        
        if (data != null)
        {
            RewardWndParam param = new RewardWndParam();

            // Title and content travel to the reward window through m_ReservedData. The gold coin
            // amount is added alongside the item list.
            string[] reservedData = new string[2] { data.m_strTitle, data.m_strContent };

            param.m_type = RewardWndType.Recompenstate;

            // m_nMoney is cast to uint because AddMoney takes the amount as a GoldCoin value of
            // that type.
            param.AddMoney(Money_Type.GoldCoin, (uint)data.m_nMoney);

            param.SetReward(data.mListReward);

            param.m_ReservedData = reservedData;

            UIMgr.ShowUISync(UIFlag.ui_reward, param);
        }
    }

    void OnSyncRecompenstateData(GameMsgBase msg)
    {
        GameMsg_S2C_SyncRecompenstateData recvMsg = msg as GameMsg_S2C_SyncRecompenstateData;

        if (recvMsg != null)
        {
            RecompenstateData.SerializeRecompenstateData(recvMsg);
        }
    }

    void OnGetRecompenstateFail(GameMsgBase msg)
    {
        RecompenstateData.m_IsOpen = false;
    }

	void OnChangeRoomColorSuc(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeRoomColor  data = msg as GameMsg_S2C_ChangeRoomColor;

		if( data!=null )
		{
			// The new colour value goes straight to RoomData. Nothing else is updated here.
			RoomData.RefreshRoomColor(data.mRoomColor);
		}
	}

	void OnChangeName(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeRoleName data = msg as GameMsg_S2C_ChangeRoleName;

        // Only a result of 0 counts as success. Then both the amusement data and the wedding room
        // data update the stored name.
        if (data != null && data.m_nRes==0)
        {
			AmusementData.OnChangeName(data);
			MyWeddingRoomData.OnChangeName(data);
        }
	}


    private void OnRechargeRewardEnableSuc(GameMsgBase bMsg)
    {
        GameMsg_S2C_RechargeRewardsEnableSuc msg = bMsg as GameMsg_S2C_RechargeRewardsEnableSuc;
        if (msg != null)
        {
            // With rewards open, the rules are fetched from the server only once. The first time,
            // a request is sent and a wait starts, and OnRechargeRewardsRulesSuc opens the window
            // when the rules arrive. Later calls open it from the cached list.
            if ( msg.m_bRewardOpenFlag)
            {
                if (!ChargeData.InitRewardRuleFlag)
                {
                    GameMsg_C2S_GetRechargeRewardsRules sentMsg = new GameMsg_C2S_GetRechargeRewardsRules();
                    NetworkMgr.SendMsg(sentMsg);
                    MsgWaitMgr.StartWaiting(GameMsgType.CS_GetRechargeRewardsRules);
                }
                else
                {
                    UIMgr.ShowUISync(UIFlag.ui_recharge, ChargeData.ChargeRewardRuleList);
                }
            }
            else
            {
                // With rewards closed, the recharge window is skipped and RequestRecharge is
                // called instead.
                RequestRecharge();
            }
        }
    }

    private void OnRechargeRewardsRulesSuc(GameMsgBase bMsg)
    {
        GameMsg_S2C_GetRechargeRewardsRulesSuc msg = bMsg as GameMsg_S2C_GetRechargeRewardsRulesSuc;
        if (msg != null)
        {
            // The rule list is stored first, so the window opens with the same
            // ChargeRewardRuleList the cached path uses.
            ChargeData.SerializeChargeRewardRules(msg.m_RuleList);
            UIMgr.ShowUISync(UIFlag.ui_recharge, ChargeData.ChargeRewardRuleList);
        }
    }

	/// <summary>
	/// Expects "x#y" from the native side. For example, "12.5#40.25" gives m_fX 12.5 and m_fY
	/// 40.25, which are stored locally and sent. A null or empty string is ignored without a log. A
	/// string with other than two parts, or with parts that are not numbers, logs an error.
	/// </summary>
	public static void OnUpdateLocation(string location)
	{
		if(!string.IsNullOrEmpty(location))
		{
			string[] sPositionValue = location.Split('#');
			if(sPositionValue.Length==2)
			{
				var gameMsg = new GameMsg_C2S_UpdateLBSPositon();
				// TryParse writes into the message fields. If x parses but y fails, m_fX is
				// already set on the message, but nothing is sent and FriendData keeps its old
				// position.
				if(float.TryParse(sPositionValue[0],out gameMsg.m_fX) && float.TryParse(sPositionValue[1],out gameMsg.m_fY))
				{
					FriendData.m_OwnPlayerPostion.x = gameMsg.m_fX;
					FriendData.m_OwnPlayerPostion.y = gameMsg.m_fY;
					
					NetworkMgr.SendMsg(gameMsg);
				}
				else
					Debug.LogError("LBS get ownPlayer map position error");
			}
			else
				Debug.LogError("LBS get ownPlayer map position error");
		}
	}

	public static string GetMainPlayerPosition()
	{
		// Calls into the Android Java layer for the current activity. The using blocks dispose
		// both Java references after the call.
		using (var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (var jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// Returns the string exactly as the Java method gives it, with no check or parsing
				// here.
				return jo.Call<string>("getJingwei");
			}
		}
	}
}
