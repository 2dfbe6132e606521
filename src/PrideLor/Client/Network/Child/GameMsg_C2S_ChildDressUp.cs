/*
 * Sends a child's outfit to the server: the child ID, a 16-bit entry count, then one slot-type
 * byte and one uint item ID per dictionary entry, finishing with the base encoder.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Child
{
    public class GameMsg_C2S_ChildDressUp : GameMsgBase	
	{
        public uint m_ChildID;
        public Dictionary<ChildItemType,uint> m_DressUpDic;

		public GameMsg_C2S_ChildDressUp() : base(GameMsgType.MSG_C2S_ChildDressUp)
		{
            m_DressUpDic = new Dictionary<ChildItemType, uint>();
		}

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_ChildID);
            // The count goes out as 16 bits, so the map should hold at most 65535 entries.
            ushort count = (ushort)m_DressUpDic.Count;
            DataOut.PutUShort(count);
            foreach (ChildItemType type in m_DressUpDic.Keys)
            {
                DataOut.PutByte((byte)type);
                DataOut.PutUInt(m_DressUpDic[type]);
            }
            return base.doEncode(DataOut);
        }
	}
}
