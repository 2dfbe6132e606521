/*
 * Encodes the client's answer to a carpool invitation as the accept flag, vehicle ID, inviter ID
 * and scene ID, in that order. m_bAccept defaults to false, so an untouched message sends false.
 */
namespace PrideLor.Client.Network.Vehicle
{
    public class GameMsg_C2S_ReplyCarpoolVehicle : GameMsgBase
    {
        public bool m_bAccept = false;
        public uint m_nVehicleID;
        public uint m_nInviterID;
        public ushort m_nSceneID;

        public GameMsg_C2S_ReplyCarpoolVehicle()
            : base(GameMsgType.MSG_C2S_ReplyCarpoolVehicle)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(this.m_bAccept);
            DataOut.PutUInt(this.m_nVehicleID);
            DataOut.PutUInt(this.m_nInviterID);
            DataOut.PutUShort(this.m_nSceneID);
            return true;
        }
    }
}
