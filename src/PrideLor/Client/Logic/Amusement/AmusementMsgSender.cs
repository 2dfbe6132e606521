/*
 * Each method builds one client request, copies its arguments into the message fields and hands it
 * to NetworkMgr.SendMsg. Nothing waits for a reply here; replies such as the recommended
 * interactions, picked-up items and seat-change failures arrive through the AmusementLogic
 * handlers.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;

namespace PrideLor.Client.Logic.Amusement
{
    /// <summary>
    /// The requests the amusement screens send: the interactions between two players, the room's
    /// seat states, and the pick-up points.
    /// </summary>
    public static class AmusementMsgSender
    {
        public static void SendChooseInteractActionReq(uint roleID, byte actionID)
        {
            GameMsg_C2S_ChooseInteractAction msg = new GameMsg_C2S_ChooseInteractAction();
            // The role and action ids are copied as given, with no range check.
            msg.m_nRoleId = roleID;
            msg.m_nActionId = actionID;
            NetworkMgr.SendMsg(msg);
        }

        public static void SendAgreeInteractRequestReq(EInteractPlayerUIStatus status, bool isAgree, string actionName)
        {
            GameMsg_C2S_AgreeInteractRequest msg = new GameMsg_C2S_AgreeInteractRequest();
            // The status enum is narrowed to a byte, so in an unchecked cast only its low eight
            // bits are sent.
            msg.m_nPlayerStatus = (byte)status;
            msg.m_IsAgree = isAgree;
            // The action name goes out as given, null included.
            msg.m_strActionName = actionName;
            NetworkMgr.SendMsg(msg);
        }

        public static void SendStartInteractRequestMsg(byte actionID)
        {
            GameMsg_C2S_StartInteractRequest msg = new GameMsg_C2S_StartInteractRequest();
            msg.m_nActionId = actionID;
            NetworkMgr.SendMsg(msg);
        }

        public static void SendEndInteractRequestMsg()
        {
            // Ending an interaction needs no fields, so an empty message is sent.
            NetworkMgr.SendMsg(new GameMsg_C2S_EndInteractRequest());
        }

        public static void SendChangeAmuseRoomPosStateMsg(RoomPosState state)
        {
            GameMsg_C2S_ChangeAmuseRoomPosState msg = new GameMsg_C2S_ChangeAmuseRoomPosState();
            // The enum is stored as it is, unlike the byte status in SendAgreeInteractRequestReq.
            msg.m_nRoomPosState = state;
            NetworkMgr.SendMsg(msg);
        }

        public static void SendAmusementRecommendInteractMsg()
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_AmusementRecommendInteract());
        }

        public static void SendAmusementPickUpRefreshInfoMsg()
        {
            // An empty request; the pick-up state comes back in the reply.
            NetworkMgr.SendMsg(new GameMsg_C2S_PicUpItemRefreshInfo());
        }
    }
}
