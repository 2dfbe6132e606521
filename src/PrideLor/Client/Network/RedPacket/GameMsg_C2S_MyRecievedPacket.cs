/*
 * Client request with no payload fields; only the message type passed to the base constructor
 * identifies it.
 */
namespace PrideLor.Client.Network.RedPacket
{
    public class GameMsg_C2S_MyRecievedPacket : GameMsgBase
    {
        public GameMsg_C2S_MyRecievedPacket() : base(GameMsgType.MSG_C2S_MyRecievedPacket)
        {

        }
    }
}
