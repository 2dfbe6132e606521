/*
 * Reads the ceremony configuration as seven fixed fields with no count or branch; doDecode reads
 * them in declaration order, so the buffer must hold them in exactly that order.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The ceremony's rules: free ceremonies and their price, free praises and their price, and the
    /// praise cooldown.
    /// </summary>
    public class GameMsg_S2C_SyncCeremonyConfig : GameMsgBase
    {
        public int m_nFreeCeremonyCount;
        public byte m_nCeremonyMoneyType;
        public int m_nCeremonyMoneyCount;
        public int m_nFreePraiseCount;
        public byte m_nPraiseMoneyType;
        public int m_nPraiseMoneyCount;
        public int m_nPraiseDuration;

        public GameMsg_S2C_SyncCeremonyConfig()
            : base(GameMsgType.MSG_S2C_SyncCeremonyConfig)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The two money-type fields are bytes while every count and the duration are ints, so
            // moving any one read shifts every later field in the buffer.
            m_nFreeCeremonyCount = DataIn.GetInt();
            m_nCeremonyMoneyType = DataIn.GetByte();
            m_nCeremonyMoneyCount = DataIn.GetInt();
            m_nFreePraiseCount = DataIn.GetInt();
            m_nPraiseMoneyType = DataIn.GetByte();
            m_nPraiseMoneyCount = DataIn.GetInt();
            m_nPraiseDuration = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncCeremonyConfig();
        }
    }
}
