namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The state of the group's ceremony (0 over, 1 on, 2 about to start) and the line it is held on.
    /// </summary>
    public class GameMsg_S2C_SyncCeremonyState : GameMsgBase
    {
        public byte m_nCeremonyState;
        public int m_nLineID;
        public string m_strLineName = string.Empty;

        public GameMsg_S2C_SyncCeremonyState()
            : base(GameMsgType.MSG_S2C_SyncCeremonyState)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCeremonyState = DataIn.GetByte();
            m_nLineID = DataIn.GetInt();
            m_strLineName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncCeremonyState();
        }
    }
}
