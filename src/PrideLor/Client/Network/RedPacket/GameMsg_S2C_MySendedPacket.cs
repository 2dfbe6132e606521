/*
 * Adds nothing to GameMsg_S2C_RedPacket except its own message type.
 */
namespace PrideLor.Client.Network.RedPacket
{
    public class GameMsg_S2C_MySendedPacket : GameMsg_S2C_RedPacket
    {
        public GameMsg_S2C_MySendedPacket() : base(GameMsgType.MSG_S2C_MySendedPacket)
        {

        }
    }
}
