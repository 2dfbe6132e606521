
/*
 * Decodes a role id followed by one GeneData record.
 */
using PrideLor.Client.Common;


namespace PrideLor.Client.Network.Gene
{
   public class GameMsg_S2C_AddGene : GameMsgBase
    {
       public uint m_nRoleID = 0;
       public GeneData m_GeneData = new GeneData();
       public GameMsg_S2C_AddGene() :
            base(GameMsgType.MSG_S2C_AddGeneNew)
        {
        }

       public override bool doDecode(NetReadBuffer DataIn)
        {
            // With a null buffer nothing is read, but true is still returned. m_nRoleID stays 0
            // and m_GeneData keeps its defaults.
            if (DataIn != null)
            {
                m_nRoleID = DataIn.GetUInt();
                m_GeneData.doDecode(DataIn);
            }
            return true;
        }

       static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AddGene();
        }
    }
}
