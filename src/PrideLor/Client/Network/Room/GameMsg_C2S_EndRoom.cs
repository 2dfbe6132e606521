namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The dance in the player's room has ended, of its room type.
    /// </summary>
    public class GameMsg_C2S_EndRoom : GameMsgBase
    {
        public byte m_nRoomType;

        public GameMsg_C2S_EndRoom()
            : base(GameMsgType.MSG_C2S_EndRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);
            return true;
        }
    }
}
