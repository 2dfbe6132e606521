/*
 * Decodes a room list entry: id, started flag and capacity byte, then a ushort-counted list of
 * player briefs, each read by FairyRoomPlayerBrief from the same buffer. IsFull compares the
 * decoded list with the capacity.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
    public class FairyRoomBrief
    {
        public uint m_nRoomId;
        public bool m_HasStart;
        public byte m_nRoomCapacity; //房间最大容量
        public List<FairyRoomPlayerBrief> m_PlayerList;

        public bool IsFull
        {
            // A null list counts as full. Otherwise, with a capacity of 4, three players give
            // false and four or more give true. A capacity of 0 makes any list full.
            get { return m_PlayerList == null || m_PlayerList.Count >= m_nRoomCapacity; }
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            this.m_nRoomId = DataIn.GetUInt();
            this.m_HasStart = DataIn.GetBool();
            this.m_nRoomCapacity = DataIn.GetByte();

            ushort nPlayerNum = DataIn.GetUShort();
            this.m_PlayerList = new List<FairyRoomPlayerBrief>();
            for (int i = 0; i < nPlayerNum; i++)
            {
                FairyRoomPlayerBrief brief = new FairyRoomPlayerBrief();
                brief.doDecode(DataIn);
                this.m_PlayerList.Add(brief);
            }
        }
    }

    public class FairyRoomPlayerBrief
    {
        public string m_StrRoleName; //角色昵称
        public ushort m_nLevel; //角色等级
        public byte m_nVipLevel; //VIP等级
        public bool m_IsVip; //是否VIP

        /// <summary>
        /// Reads name, level, VIP level and VIP flag in that order.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            this.m_StrRoleName = DataIn.GetPerfixString();
            this.m_nLevel = DataIn.GetUShort();
            this.m_nVipLevel = DataIn.GetByte();
            this.m_IsVip = DataIn.GetBool();
        }
    }
}
