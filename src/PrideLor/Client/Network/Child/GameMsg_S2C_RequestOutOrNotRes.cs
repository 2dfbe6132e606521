/*
 * Decodes the reply to an out-or-not request: a result byte, then a ushort-counted list of
 * ChildAttr records with refreshed data.
 */
namespace PrideLor.Client.Network.Child
{
    using System.Collections.Generic;

    public class GameMsg_S2C_RequestOutOrNotRes : GameMsgBase
    {
        public byte m_requestRes;
        public List<ChildAttr> m_RefreshAttr;

        public GameMsg_S2C_RequestOutOrNotRes() : base(GameMsgType.MSG_S2C_RequestOutOrNotRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }
            this.m_requestRes = DataIn.GetByte();
            // Unlike the home info reply, the list is always created here, so a zero count yields
            // an empty list rather than null.
            this.m_RefreshAttr = new List<ChildAttr>();
            ushort listCount = DataIn.GetUShort();
            for (int i = 0; i < listCount; i++)
            {
                ChildAttr attr = new ChildAttr();
                attr.DoDecode(DataIn);
                this.m_RefreshAttr.Add(attr);
            }
            return true;
        }
    }
}
