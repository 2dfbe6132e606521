/*
 * Builds client requests for the LWStar feature and sends them through NetworkMgr. Most senders
 * then call MsgWaitMgr.StartWaiting with the matching request type; SendExchangeReq,
 * SendLoadProcressReq and SendQuitRoomReq send without waiting. All methods are static, and the
 * overloads of SendUsePrivilege, along with SendLaunchLotteryReq, go through the four-argument
 * version. Two senders update local data before sending: SendUsePrivilege records the privilege
 * being used, and SendStartPromotionReq sets IsTShowPK, which LWStarLogic reads when the PK
 * starts.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.LWStar;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.LWStar;
using PrideLor.Client.Network.Room;
using System.Collections.Generic;
namespace PrideLor.Client.Logic.LWStar
{
    public class LWStarMsgSender
    {
        public LWStarMsgSender()
        {
        }

        /// <summary>
        /// Asks for the privilege data that LWStarLogic stores from the affair result.
        /// </summary>
        public static void SendGetPrivilegeInfoReq()
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_Affair());
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_Affair);
        }

        public static void SendViewPrivilegeReq(byte privilegeID, byte targetType)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_LookPrivilege
            {
                m_nPrivilegeID = privilegeID,
                m_nTargetType = targetType
            });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_LookPrivilege);
        }
        /// <summary>
        /// Records the privilege id and response flag in LWStarData before sending, so the data is
        /// in place when the result arrives.
        /// </summary>
        public static void SendUsePrivilege(byte privilegeID, uint roleID, byte index, bool isRespone)
        {
            LWStarData.SetUsePrivilegeData(privilegeID, isRespone);
            NetworkMgr.SendMsg(new GameMsg_C2S_UsePrivilege
            {
                m_nPrivilegeID = privilegeID,
                m_nRoleID = roleID,
                m_nLotteryItemId = index,
                m_nIsRespone = isRespone
            });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_UsePrivilege);
        }

        /// <summary>
        /// Uses lottery item index 0 and marks the request as not a response.
        /// </summary>
        public static void SendUsePrivilege(byte privilegeID, uint roleID)
        {
            LWStarMsgSender.SendUsePrivilege(privilegeID, roleID, 0, false);
        }

        /// <summary>
        /// A lottery launch is a privilege use with role id 0, carrying the chosen lottery index.
        /// </summary>
        public static void SendLaunchLotteryReq(byte privilegeId, byte index)
        {
            LWStarMsgSender.SendUsePrivilege(privilegeId, 0u, index, false);
        }

        public static void SendViewPartyReq(uint launchedRoleId)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_LWStar_GetPartyInfoReq
            {
                m_nLaunchedRoleId = launchedRoleId
            });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_LWStar_GetPartyInfoReq);
        }

        public static void SendJoinPartyReq(uint launchedRoleId)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_LWStar_JoinPartyReq
            {
                m_nLaunchedRoleId = launchedRoleId
            });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_LWStar_JoinPartyReq);
        }

        /// <summary>
        /// The page and count are passed through unchanged for the server to split the event list.
        /// </summary>
        public static void SendViewMyEvent(int page, int count)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_MyAffair
            {
                m_nPage = page,
                m_nCount = count
            });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_MyAffair);
        }

        public static void SendLotteryViewReq(uint roleId)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_LWStarLotteryViewReq
            {
                m_nRoleId = roleId
            });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_LWStarLotteryViewReq);
        }

        public static void SendJoinLotteryReq(uint launchedRoleId)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_LWStar_JoinLotteryReq
            {
                m_nLaunchedRoleId = launchedRoleId
            });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_LWStar_JoinLotteryReq);
        }

        public static void SendDeleteEventReq(byte privilegeId, uint launchedRoleId)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_LWStarDeleteEventReq
            {
                m_nPrivilegeId = privilegeId,
                m_nRoleId = launchedRoleId
            });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_LWStarDeleteEventReq);
        }

        public static void SendGetExchangeClothReq()
        {
            GameMsg_C2S_LWStar_GetExchangeClothReq message = new GameMsg_C2S_LWStar_GetExchangeClothReq();
            NetworkMgr.SendMsg(message);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_LWStar_GetExchangeClothReq);
        }

        /// <summary>
        /// Sends the exchange index without starting a wait, unlike the other request senders here.
        /// </summary>
        public static void SendExchangeReq(ushort index)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_LWStar_ExchangeReq
            {
                m_nIndex = index
            });
        }

        public static void SendGetMedalReq()
        {
            GameMsg_C2S_LWStar_GetMedalReq message = new GameMsg_C2S_LWStar_GetMedalReq();
            NetworkMgr.SendMsg(message);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_LWStar_GetMedalReq);
        }

        public static void SendGetFameOfHallInfoReq()
        {
            GameMsg_C2S_LWStar_GetFameOfHallInfoReq message = new GameMsg_C2S_LWStar_GetFameOfHallInfoReq();
            NetworkMgr.SendMsg(message);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_LWStar_GetFameOfHallInfoReq);
        }

        public static void SendStartChallengeReq()
        {
            GameMsg_C2S_LWStar_StartChallengeReq message = new GameMsg_C2S_LWStar_StartChallengeReq();
            NetworkMgr.SendMsg(message);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_LWStar_StartChallengeReq);
        }

        public static void SendStartPromotionReq(uint roleId, List<Dictionary<ItemCloth_Type, uint>> choosedClothList)
        {
            // Looks up the promote way for the next charm level, for example level 3 uses level
            // 4's way.
            CPromoteWay promoteWayByCharmLv = LWStarDataMgr.GetPromoteWayByCharmLv(LWStarData.CharmLevel + 1);
            if (promoteWayByCharmLv != null)
            {
                // A challenge type of 3 or more marks the coming PK as TShow. If no promote way is
                // found, IsTShowPK keeps its previous value.
                LWStarPromoteData.IsTShowPK = ((byte)promoteWayByCharmLv.ChallengeType >= 3);
            }
            NetworkMgr.SendMsg(new GameMsg_C2S_LWStar_StartPromotionReq
            {
                m_ClothGroupList = choosedClothList,
                m_nRoleId = roleId
            });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_LWStar_StartPromotionReq);
        }

        /// <summary>
        /// Reports loading progress without waiting for a reply, so it can be sent repeatedly while
        /// loading.
        /// </summary>
        public static void SendLoadProcressReq(int procress)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_LWStar_LoadProgress
            {
                m_nProgress = procress
            });
        }

        /// <summary>
        /// Sent without waiting for a reply.
        /// </summary>
        public static void SendQuitRoomReq()
        {
            GameMsg_C2S_LWStar_QuitExamRoomReq message = new GameMsg_C2S_LWStar_QuitExamRoomReq();
            NetworkMgr.SendMsg(message);
        }
    }
}
