namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Leaves the room; the byte says where to, as GameMsg_C2S_NewQuitRoom's does.
    /// </summary>
    public class GameMsg_C2S_QuitRoom : GameMsgBase
    {
        public byte m_nQuitTo;

        public GameMsg_C2S_QuitRoom()
            : base(GameMsgType.MSG_C2S_QuitRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nQuitTo);
            return true;
        }
    }
}
