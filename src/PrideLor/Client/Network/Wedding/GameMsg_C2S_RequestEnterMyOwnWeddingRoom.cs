/*
 * Asks to enter the caller's own wedding room; no room ID or password is sent, only the message
 * type.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_C2S_RequestEnterMyOwnWeddingRoom : GameMsgBase
    {
        public GameMsg_C2S_RequestEnterMyOwnWeddingRoom()
            : base(GameMsgType.MSG_C2S_RequestEnterMyOwnWeddingRoom)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
