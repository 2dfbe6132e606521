/*
 * Decodes two 4-byte unsigned role IDs, the selector's first and then the partner's. Swapping the
 * two reads would swap who chose whom.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Who chose whom as heart beat partner.
    /// </summary>
    public class GameMsg_S2C_SelectPartner : GameMsgBase
    {
        public uint m_SelectorID;
        public uint m_PartnerID;

        public GameMsg_S2C_SelectPartner()
            : base(GameMsgType.MSG_S2C_SelectPartner)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_SelectorID = DataIn.GetUInt();
            m_PartnerID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectPartner();
        }
    }
}
