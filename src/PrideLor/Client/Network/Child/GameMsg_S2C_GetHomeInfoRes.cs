/*
 * Decodes the home info reply as a ushort-counted list of ChildAttr records, each decoded in turn
 * from the same buffer. A null buffer reports failure.
 */
namespace PrideLor.Client.Network.Child
{
    using System.Collections.Generic;

    public class GameMsg_S2C_GetHomeInfoRes : GameMsgBase
    {
        public List<ChildAttr> m_GetChildList;

        public GameMsg_S2C_GetHomeInfoRes() : base(GameMsgType.MSG_S2C_GetHomeInfoRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }
            ushort listCount = DataIn.GetUShort();
            // The list is created only for a nonzero count. With zero children, m_GetChildList
            // keeps its prior value, which is null on a fresh instance.
            if (listCount != 0)
            {
                this.m_GetChildList = new List<ChildAttr>();
            }
            for (int i = 0; i < listCount; i++)
            {
                ChildAttr child = new ChildAttr();
                child.DoDecode(DataIn);
                this.m_GetChildList.Add(child);
            }
            return true;
        }
    }
}
