namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// How far the player's loading of the dance has come.
    /// </summary>
    public class GameMsg_C2S_LoadingStartRoomProgress : GameMsgBase
    {
        public byte m_nRate;

        public GameMsg_C2S_LoadingStartRoomProgress()
            : base(GameMsgType.MSG_C2S_LoadingStartRoomProgress)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRate);
            return true;
        }
    }
}
