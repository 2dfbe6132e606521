/*
 * Encodes a request to cancel vehicle use; its only payload is the scene ID, written as a 16-bit
 * value.
 */
namespace PrideLor.Client.Network.Vehicle
{
    public class GameMsg_C2S_RequestCancelVehicle : GameMsgBase
    {
        public ushort m_nSceneID;

        public GameMsg_C2S_RequestCancelVehicle()
            : base(GameMsgType.MSG_C2S_RequestCancelVehicle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nSceneID);
            return true;
        }
    }
}
