using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;

namespace PrideLor.Client.Logic.Room
{
    /// <summary>
    /// Missing from the first commit and written from its caller RoomUI_InteractionCtrl: the
    /// requests of the interactions between two players in a room, which go out as the same
    /// interaction messages the amusement park sends.
    /// </summary>
    public static class RoomMsgSender
    {
        public static void SendRoomChooseInteractMsg(uint roleID, byte actionID)
        {
            GameMsg_C2S_ChooseInteractAction msg = new GameMsg_C2S_ChooseInteractAction();
            msg.m_nRoleId = roleID;
            msg.m_nActionId = actionID;
            NetworkMgr.SendMsg(msg);
        }

        public static void SendRoomAcceptInteractReqMsg(EInteractPlayerUIStatus status, bool isAgree, string actionName)
        {
            GameMsg_C2S_AgreeInteractRequest msg = new GameMsg_C2S_AgreeInteractRequest();
            msg.m_nPlayerStatus = (byte)status;
            msg.m_IsAgree = isAgree;
            msg.m_strActionName = actionName;
            NetworkMgr.SendMsg(msg);
        }

        public static void SendRoomStartInteractMsg(byte actionID)
        {
            GameMsg_C2S_StartInteractRequest msg = new GameMsg_C2S_StartInteractRequest();
            msg.m_nActionId = actionID;
            NetworkMgr.SendMsg(msg);
        }

        public static void SendRoomEndInteractMsg()
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_EndInteractRequest());
        }
    }
}
