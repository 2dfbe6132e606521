namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line and
    /// LanternRoom_WndControl, which reads it.
    /// </summary>
    public class GameMsg_S2C_QuitLanternPlayer : GameMsgBase
    {
        public byte m_nHostRoomType;
        public byte m_nHostRoomPos;

        public GameMsg_S2C_QuitLanternPlayer()
            : base(GameMsgType.MSG_S2C_QuitLanternPlayer)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nHostRoomType = DataIn.GetByte();
            m_nHostRoomPos = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitLanternPlayer();
        }
    }
}
