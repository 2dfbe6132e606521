/*
 * Decodes the answer to a couple application the player sent.
 */
namespace PrideLor.Client.Network.Couple
{
    public class GameMsg_S2C_GetCoupleReply : GameMsgBase
    {
        public uint m_PairId;
        public uint m_RoleId;
        public string m_RoleName = string.Empty;
        public uint m_CoupleDate;
        public bool m_Agree;
        public string m_Reason = string.Empty;
        public uint m_nSmallRoleId;

        public GameMsg_S2C_GetCoupleReply() : base(GameMsgType.MSG_S2C_GetCoupleReply) 
        {
        }

        /// <summary>
        /// Reads pair ID, role ID, name, couple date, the agree flag, reason and small role ID in
        /// that order; every field is read whether m_Agree is true or false, so a refusal still
        /// carries the pair ID and dates in the stream.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PairId = DataIn.GetUInt();
            m_RoleId = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            m_CoupleDate = DataIn.GetUInt();
            m_Agree = DataIn.GetBool();
            m_Reason = DataIn.GetPerfixString();
            m_nSmallRoleId = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCoupleReply();
        }
    }
}
