/*
 * Decodes a role id and the ushort id of a gene to delete.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Gene
{
    public class GameMsg_S2C_DelGene : GameMsgBase
    {
        public uint m_nRoleID = 0;
        public ushort m_nGeneID = 0;
        public GameMsg_S2C_DelGene() :
            base(GameMsgType.MSG_S2C_DelGeneNew)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A null buffer is skipped without error; the fields keep 0 and true is returned.
            if (DataIn != null)
            {
                m_nRoleID = DataIn.GetUInt();
                m_nGeneID = DataIn.GetUShort();
            }
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DelGene();
        }
    }
}
