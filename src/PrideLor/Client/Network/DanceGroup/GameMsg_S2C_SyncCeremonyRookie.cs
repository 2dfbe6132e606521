namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A player set as a rookie of the ceremony or taken off, with the player as shown.
    /// </summary>
    public class GameMsg_S2C_SyncCeremonyRookie : GameMsgBase
    {
        public uint m_nRoleId;
        public bool m_bIsRookie;
        public CeremonyPlayerShowInfo m_PlayerInfo = new CeremonyPlayerShowInfo();

        public GameMsg_S2C_SyncCeremonyRookie()
            : base(GameMsgType.MSG_S2C_SyncCeremonyRookie)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            m_bIsRookie = DataIn.GetBool();
            m_PlayerInfo.DoDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncCeremonyRookie();
        }
    }
}
