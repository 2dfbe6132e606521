namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The player in a room is done changing clothes, of its room type.
    /// </summary>
    public class GameMsg_C2S_OutEquip : GameMsgBase
    {
        public byte m_nRoomType;

        public GameMsg_C2S_OutEquip()
            : base(GameMsgType.MSG_C2S_OutEquip)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);
            return true;
        }
    }
}
