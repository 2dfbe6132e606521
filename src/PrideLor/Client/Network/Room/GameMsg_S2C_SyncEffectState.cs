namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// A dancer's mark after a combo effect: the dancer's place, the round, the mark and the combo
    /// count.
    /// </summary>
    public class GameMsg_S2C_SyncEffectState : GameMsgBase
    {
        public byte m_nDancerPos;
        public byte m_nRound;
        public uint m_nMark;
        public int m_nSpecial;

        public GameMsg_S2C_SyncEffectState()
            : base(GameMsgType.MSG_S2C_SyncEffectState)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDancerPos = DataIn.GetByte();
            m_nRound = DataIn.GetByte();
            m_nMark = DataIn.GetUInt();
            m_nSpecial = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncEffectState();
        }
    }
}
