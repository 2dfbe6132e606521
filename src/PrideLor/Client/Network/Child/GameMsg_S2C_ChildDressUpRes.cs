/*
 * Decodes the server's reply to a child dress-up: a result byte, a 16-bit count, then that many
 * ChildAttr records, each reading itself from the same buffer in turn.
 */
using System.Collections.Generic;
using PrideLor.Client;

namespace PrideLor.Client.Network.Child
{
    public class GameMsg_S2C_ChildDressUpRes : GameMsgBase	
	{
        public byte m_requestRes;
        public List<ChildAttr> m_RefreshAttr;
		public GameMsg_S2C_ChildDressUpRes() : base(GameMsgType.MSG_S2C_ChildDressUpRes)
		{
		}
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }
            // The list is created before any read, so a count of zero yields an empty list rather
            // than null.
            m_RefreshAttr = new List<ChildAttr>();
            m_requestRes = DataIn.GetByte();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                ChildAttr attr = new ChildAttr();
                attr.DoDecode(DataIn);
                m_RefreshAttr.Add(attr);
            }
            return true;
        }
	}
}
