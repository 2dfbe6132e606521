/*
 * Sends the client's star-show requests to the server. Each method builds one request message,
 * copies its arguments into the message fields, hands it to NetworkMgr.SendMsg, and then calls
 * MsgWaitMgr.StartWaiting with the reply type that request expects. Sending always comes before
 * waiting. SendSaveClothMgr is the one method that can return without sending anything or starting
 * a wait.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.LWStar;

namespace PrideLor.Client.Logic.StarShow
{
    /// <summary>
    /// Holds no fields; every member is a static one-shot sender.
    /// </summary>
    public class StarShowMsgSender
    {
        //主界面消息
        public static void SendHeadlineMsg()
        {
			GameMsg_C2S_StarShow_GetHeadlineInfo msg = new GameMsg_C2S_StarShow_GetHeadlineInfo();
			NetworkMgr.SendMsg(msg);

			// The wait is started only after the request has been handed to NetworkMgr.
			MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_GetHeadlineInfo_Ack);
        }

        public static void SendAgentMsg()
        {
            GameMsg_C2S_StarShow_GetAgentInfo msg = new GameMsg_C2S_StarShow_GetAgentInfo();
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_AgentInfo);
        }

        public static void SendLevelUpMsg(byte level)
        {
            GameMsg_C2S_StarShow_LevelUp msg = new GameMsg_C2S_StarShow_LevelUp();
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_LevelUp_Ack);
        }

        /// <summary>
        /// The caller's list is assigned to the message by reference, not copied.
        /// </summary>
        public static void SendGiftMsg(List<uint> itemList)
        {
            GameMsg_C2S_StarShow_SendGift gift = new GameMsg_C2S_StarShow_SendGift();
            gift.m_ItemList = itemList;

            NetworkMgr.SendMsg(gift);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_SendGiftAck);
        }

        public static void SendSignUpMsg()
        {
			GameMsg_C2S_StarShow_GetSignUpInfo msg = new GameMsg_C2S_StarShow_GetSignUpInfo();
			NetworkMgr.SendMsg(msg);

			MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_SignUpListAck);
        }

        /// <summary>
        /// Single-friend guest and receive requests wait on different reply types from their
        /// all-friends versions.
        /// </summary>
        public static void SendGuestMsg(uint friendId)
        {
            GameMsg_C2S_StarShow_Guest msg = new GameMsg_C2S_StarShow_Guest();
            msg.m_FriendId = friendId;
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_PlayerInitiativeRet);
        }

        public static void SendGuestAllMsg()
        {
            GameMsg_C2S_StarShow_GuestAll msg = new GameMsg_C2S_StarShow_GuestAll();
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_GuestAllRet);
        }

        public static void SendReceiveMsg(uint id)
        {
            GameMsg_C2S_StarShow_Receive msg = new GameMsg_C2S_StarShow_Receive();
            msg.m_FriendId = id;
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_PlayerPassivityRet);
        }

        public static void SendReceiveAllMsg()
        {
            GameMsg_C2S_StarShow_ReceiveAll msg = new GameMsg_C2S_StarShow_ReceiveAll();
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_ReceiveAllRet);
        }

        public static void SendInviteMsg(uint id)
        {
            GameMsg_C2S_StarShow_Invite msg = new GameMsg_C2S_StarShow_Invite();
            msg.m_FriendId = id;
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_IviteSuccecss);
        }

        /// <summary>
        /// Accepting an invite waits on the start-prancing reply rather than on an accept-specific
        /// reply.
        /// </summary>
        public static void SendAcceptInviteMsg(uint id)
        {
            GameMsg_C2S_StarShow_InviteAccepted msg = new GameMsg_C2S_StarShow_InviteAccepted();
            msg.m_FriendId = id;
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_StartPrancingAck);
        }

        public static void SendRefuseInviteMsg(uint id)
        {
            GameMsg_C2S_StarShow_InviteRefused msg = new GameMsg_C2S_StarShow_InviteRefused();
            msg.m_FriendId = id;
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_InviteRefusedRet);
        }

        /// <summary>
        /// Ending with a friend waits on the prancing-finished reply.
        /// </summary>
        public static void SendTerminateMsg(uint id)
        {
            GameMsg_C2S_StarShow_Terminate msg = new GameMsg_C2S_StarShow_Terminate();
            msg.m_FriendId = id;
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_PrancingFinished);
        }

        /// <summary>
        /// Sends the index key, the rate and the friend list together in one execute request; the
        /// friend list is passed by reference.
        /// </summary>
        public static void SendExcuteMsg(ushort key, Int32 rate, IList<uint> friendList)
        {
            GameMsg_C2S_StarShow_Execute msg = new GameMsg_C2S_StarShow_Execute();
            msg.m_nIndex = key;
            msg.m_nRate = rate;
            msg.m_FriendList = friendList;
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_ExecuteAck);
        }

        public static void SendOfficeInfoMsg()
        {
            GameMsg_C2S_StarShow_GetOfficeInfo msg = new GameMsg_C2S_StarShow_GetOfficeInfo();
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_OfficeInfo);
        }

        public static void SendRefreshActivity()
        {
            GameMsg_C2S_StarShow_RefreshActivity msg = new GameMsg_C2S_StarShow_RefreshActivity();
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_RefreshActivityAck);
        }

        /// <summary>
        /// The refresh can end either in a failure or in a new announcements list, so the wait is
        /// started on both reply types.
        /// </summary>
        public static void SendRefreshAnnounceMsg(bool hasFreeRefresh)
        {
            GameMsg_C2S_StarShow_Refresh msg = new GameMsg_C2S_StarShow_Refresh();
            msg.m_IsFree = hasFreeRefresh;
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_StarShow_RefreshFailed, GameMsgType.MSG_S2C_StarShow_AnnouncementsList });
        }

        public static void SendMyInfoMsg()
        {
            GameMsg_C2S_StarShow_GetMyAnnounce msg = new GameMsg_C2S_StarShow_GetMyAnnounce();
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_GetMyAnnounce_Ack);
        }

        /// <summary>
        /// Builds one entry per slot that has a nonzero item ID and casts the slot type to a byte.
        /// Returns without sending or waiting when cloth is null, or when
        /// LWStarData.IsHaveUselessCloth reports true for the item IDs. Example: slot A holding
        /// 1001 and slot B holding 0 sends only the slot A entry.
        /// </summary>
        public static void SendSaveClothMgr(Dictionary<ItemCloth_Type, uint> cloth)
        {
            if (cloth == null)
            {
                return;
            }
            //隐藏单品服装
            if (LWStarData.IsHaveUselessCloth(new List<uint>(cloth.Values)))
            {
                // Nothing is sent here, so no reply wait is started either.
                return;
            }
            List<ClothGroupItemInfo> sendData = new List<ClothGroupItemInfo>();
            ClothGroupItemInfo cInfo = null;
            uint nClothId = 0;
            // Entries follow the enumeration order of cloth.Keys.
            foreach (ItemCloth_Type type in cloth.Keys)
            {
                nClothId = cloth[type];
                // An ID of zero marks an empty slot, which is left out of the message.
                if (nClothId > 0)
                {
                    cInfo = new ClothGroupItemInfo();
                    cInfo.m_nType = (byte)type;
                    cInfo.m_nItemID = nClothId;
                    sendData.Add(cInfo);
                }
            }
            GameMsg_C2S_StarShow_SaveCloth msg = new GameMsg_C2S_StarShow_SaveCloth();
            msg.m_Cloth = sendData;
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_SaveClothAck);
        }

        /// <summary>
        /// Announcement requests identify their target by a string ID.
        /// </summary>
        public static void SendQuickFinishMsg(string id)
        {
            GameMsg_C2S_StarShow_QuickFinish msg = new GameMsg_C2S_StarShow_QuickFinish();
            msg.m_StrID = id;
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_QuickFinishAck);

        }

        public static void SendGetAnnRewardMsg(string id)
        {
            GameMsg_C2S_StarShow_GetAnnRewards msg = new GameMsg_C2S_StarShow_GetAnnRewards();
            msg.m_StrID = id;
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_GetAnnRewardsAck);
        }

        public static void SendRankInfoMsg()
        {
            GameMsg_C2S_StarShow_GetRankRewardInfo msg = new GameMsg_C2S_StarShow_GetRankRewardInfo();
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_GetRankReward_Ack);
        }

        public static void SendGetFansRewardMsg(ushort count)
        {
            GameMsg_C2S_StarShow_GetFansRewards msg = new GameMsg_C2S_StarShow_GetFansRewards();
            msg.m_nCount = count;
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_GetFansReward_Ack);
        }

        /// <summary>
        /// Names the locked announcement by its string ID and waits for the cancel reply.
        /// </summary>
        public static void SendCancelLockedAnnMsg(string strId)
        {
            GameMsg_C2S_StarShow_CancelLockedAnn msg = new GameMsg_C2S_StarShow_CancelLockedAnn();
            msg.m_StrId = strId;
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_StarShow_CancelLockedAnnAck);
        }
    }
}
