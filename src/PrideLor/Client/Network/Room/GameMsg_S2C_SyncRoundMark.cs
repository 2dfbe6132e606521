namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// A dancer's mark after a round: the dancer's place, the round, the mark, the combo count and
    /// the round's rank.
    /// </summary>
    public class GameMsg_S2C_SyncRoundMark : GameMsgBase
    {
        public byte m_nDancerPos;
        public byte m_nRound;
        public uint m_nMark;
        public int m_nSpecial;
        public byte m_nRank;

        public GameMsg_S2C_SyncRoundMark()
            : base(GameMsgType.MSG_S2C_SyncRoundMark)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDancerPos = DataIn.GetByte();
            m_nRound = DataIn.GetByte();
            m_nMark = DataIn.GetUInt();
            m_nSpecial = DataIn.GetInt();
            m_nRank = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncRoundMark();
        }
    }
}
