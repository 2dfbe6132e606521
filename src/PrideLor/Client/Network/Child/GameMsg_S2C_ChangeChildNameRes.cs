/*
 * Decodes the reply to a child rename: a result byte, the uint child ID, and the name read with
 * GetPerfixString. A null buffer makes it report failure before any read.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_S2C_ChangeChildNameRes : GameMsgBase
    {
        public byte m_requestRes;
        public uint m_ChildID;
        public string m_strChildName;

        public GameMsg_S2C_ChangeChildNameRes() : base(GameMsgType.MSG_S2C_ChangeChildNameRes)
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
            this.m_strChildName = DataIn.GetPerfixString();
            return true;
        }
    }
}
