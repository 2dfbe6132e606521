
/*
 * Decodes a role id, a ushort gene id and a signed int m_nParam2, in that order.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Gene
{
    public class GameMsg_S2C_ResetGene : GameMsgBase
    {
        public uint m_nRoleID = 0;
        public ushort m_nGeneID = 0;
        public int m_nParam2 = 0;
        public GameMsg_S2C_ResetGene() :
            base(GameMsgType.MSG_S2C_ResetGeneNew)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A null buffer leaves all three fields at their 0 defaults, and true is still
            // returned.
            if (DataIn != null)
            {
                m_nRoleID = DataIn.GetUInt();
                m_nGeneID = DataIn.GetUShort();
                m_nParam2 = DataIn.GetInt();
            }
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ResetGene();
        }
    }
}
