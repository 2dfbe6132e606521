namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The crystals and star dust left, the lantern room the stage is danced in, and the check key
    /// and stage of the match, in that order.
    /// </summary>
    public class GameMsg_S2C_EnterStageSuc : GameMsgBase
    {
        public ushort m_CurCrystalCount;
        public int m_StarDustCount;
        public LanternRoomCompleteInfo m_RoomInfo;
        public string m_strCheckKey = string.Empty;
        public byte[] m_szStage;

        public GameMsg_S2C_EnterStageSuc()
            : base(GameMsgType.MSG_S2C_EnterStageSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurCrystalCount = DataIn.GetUShort();
            m_StarDustCount = DataIn.GetInt();
            m_RoomInfo = new LanternRoomCompleteInfo();
            m_RoomInfo.doDecode(DataIn);
            m_strCheckKey = DataIn.GetPerfixString();
            m_szStage = DataIn.GetFixLenBytes();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterStageSuc();
        }
    }
}
