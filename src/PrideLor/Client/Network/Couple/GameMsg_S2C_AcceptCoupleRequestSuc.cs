/*
 * Decodes the server's success reply to accepting a couple request.
 */
namespace PrideLor.Client.Network.Couple
{
    public class GameMsg_S2C_AcceptCoupleRequestSuc : GameMsgBase
    {
        public uint m_PairId;
        public uint m_RoleId;
        public string m_RoleName = string.Empty;
        public uint m_CoupleDate;
        public uint m_nSmallRoleId;

        public GameMsg_S2C_AcceptCoupleRequestSuc() : base(GameMsgType.MSG_S2C_AcceptCoupleRequestSuc) 
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Reads pair ID, role ID, prefixed role name, couple date, then small role ID; this is
            // the GetCoupleReply layout without its agree flag and reason.
            m_PairId = DataIn.GetUInt();
            m_RoleId = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            m_CoupleDate = DataIn.GetUInt();
            m_nSmallRoleId = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AcceptCoupleRequestSuc();
        }
    }
}
