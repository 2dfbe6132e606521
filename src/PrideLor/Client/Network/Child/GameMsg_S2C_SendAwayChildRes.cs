/*
 * Decodes the reply to a send-away request in this order: a result byte, the uint child ID, a uint
 * role ID, and the child's name read with GetPerfixString. A null buffer reports failure.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_S2C_SendAwayChildRes : GameMsgBase
    {
        public byte m_requestRes;
        public uint m_ChildID;
        public uint m_RoleID;
        public string m_ChildName;

        public GameMsg_S2C_SendAwayChildRes() : base(GameMsgType.MSG_S2C_SendAwayChildRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }
            this.m_requestRes = DataIn.GetByte();
            this.m_ChildID = DataIn.GetUInt();
            this.m_RoleID = DataIn.GetUInt();
            this.m_ChildName = DataIn.GetPerfixString();
            return true;
        }
    }
}
