namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line and
    /// LanternRoom_WndControl and LanternLogic, which read it: the lantern room's
    /// GameMsg_S2C_QuitPlayer, laid out as that one (the seat left, then the new host's seat).
    /// </summary>
    public class GameMsg_S2C_QuitLanternPlayer : GameMsgBase
    {
        public byte m_nRoleRoomType;
        public byte m_nRoleRoomPos;
        public byte m_nHostRoomType;
        public byte m_nHostRoomPos;
        public byte m_nHostRoomState;
        public string m_strRoomPwd = string.Empty;

        public GameMsg_S2C_QuitLanternPlayer()
            : base(GameMsgType.MSG_S2C_QuitLanternPlayer)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleRoomType = DataIn.GetByte();
            m_nRoleRoomPos = DataIn.GetByte();
            m_nHostRoomType = DataIn.GetByte();
            m_nHostRoomPos = DataIn.GetByte();
            m_nHostRoomState = DataIn.GetByte();
            m_strRoomPwd = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitLanternPlayer();
        }
    }
}
