namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Starts the dance in the player's room, of its room type.
    /// </summary>
    public class GameMsg_C2S_StartRoom : GameMsgBase
    {
        public byte m_nRoomType;

        public GameMsg_C2S_StartRoom()
            : base(GameMsgType.MSG_C2S_StartRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);
            return true;
        }
    }
}
