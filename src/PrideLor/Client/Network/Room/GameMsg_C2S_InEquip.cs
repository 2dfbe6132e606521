namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The player in a room starts changing clothes, of its room type.
    /// </summary>
    public class GameMsg_C2S_InEquip : GameMsgBase
    {
        public byte m_nRoomType;

        public GameMsg_C2S_InEquip()
            : base(GameMsgType.MSG_C2S_InEquip)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);
            return true;
        }
    }
}
