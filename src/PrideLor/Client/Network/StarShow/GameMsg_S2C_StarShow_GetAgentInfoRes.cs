/*
 * Decodes agent information: a nested StarShowAgentInfo read by its own doDecode, two favor bytes,
 * then two count-prefixed arrays of 32-bit integers. Order matters, because each read starts where
 * the previous one stopped.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 获取经纪人返回 MSG_S2C_StarShow_GetAgentInfoRes
    /// </summary>
    public class GameMsg_S2C_StarShow_GetAgentInfoRes : GameMsgBase
    {
        public StarShowAgentInfo m_AgentInfo;
        public byte m_nFavor;
        public byte m_nMaxFavor;
        public int[] m_FinAnnounceArr;
        public int[] m_FinVarietyAnnArr;

        public GameMsg_S2C_StarShow_GetAgentInfoRes()
            : base(GameMsgType.MSG_S2C_StarShow_GetAgentInfoRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_AgentInfo = new StarShowAgentInfo();
            m_AgentInfo.doDecode(DataIn);
            m_nFavor = DataIn.GetByte();
            m_nMaxFavor = DataIn.GetByte();
            // A length of 0 produces an empty array, never null; for example, a length of 2 reads
            // two ints.
            ushort arrLen = DataIn.GetUShort();
            m_FinAnnounceArr = new int[arrLen];
            for (int i = 0; i < arrLen; ++i)
            {
                m_FinAnnounceArr[i] = DataIn.GetInt();
            }
            // The same variable is reused for the second array, which follows the first directly
            // in the buffer.
            arrLen = DataIn.GetUShort();
            m_FinVarietyAnnArr = new int[arrLen];
            for (int i = 0; i < arrLen; ++i)
            {
                m_FinVarietyAnnArr[i] = DataIn.GetInt();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GetAgentInfoRes();
        }
    }
}
