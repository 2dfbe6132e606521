using PrideLor.Client.Common;
using PrideLor.Client.Logic.Amusement;

namespace PrideLor.Client.Logic.Room
{
    /// <summary>
    /// The requests of the interactions between two players in a room, which go out as the same
    /// interaction messages the amusement park sends.
    /// </summary>
    public static class RoomMsgSender
    {
        public static void SendRoomChooseInteractMsg(uint roleID, byte actionID)
        {
            AmusementMsgSender.SendChooseInteractActionReq(roleID, actionID);
        }

        public static void SendRoomAcceptInteractReqMsg(EInteractPlayerUIStatus status, bool isAgree, string actionName)
        {
            AmusementMsgSender.SendAgreeInteractRequestReq(status, isAgree, actionName);
        }

        public static void SendRoomStartInteractMsg(byte actionID)
        {
            AmusementMsgSender.SendStartInteractRequestMsg(actionID);
        }

        public static void SendRoomEndInteractMsg()
        {
            AmusementMsgSender.SendEndInteractRequestMsg();
        }
    }
}
