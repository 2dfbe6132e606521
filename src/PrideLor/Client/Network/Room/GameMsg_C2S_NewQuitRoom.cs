/*
 * Client request to leave the current room; its single byte gives where the player quits to.
 */
namespace PrideLor.Client.Network.Room
{
    public class GameMsg_C2S_NewQuitRoom : GameMsgBase
    {
        public GameMsg_C2S_NewQuitRoom()
            : base(GameMsgType.MSG_C2S_NewQuitRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nQuitTo);
            return true;
        }

        public byte m_nQuitTo;
    }
}
