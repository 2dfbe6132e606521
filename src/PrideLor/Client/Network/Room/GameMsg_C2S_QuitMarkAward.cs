namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Leaves the mark award screen, of its room type.
    /// </summary>
    public class GameMsg_C2S_QuitMarkAward : GameMsgBase
    {
        public byte m_nRoomType;

        public GameMsg_C2S_QuitMarkAward()
            : base(GameMsgType.MSG_C2S_QuitMarkAward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);
            return true;
        }
    }
}
