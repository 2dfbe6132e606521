/*
 * Decodes one friend's Star Show status from a NetReadBuffer in fixed field order. InitEmpty
 * instead sets a few starting values on a placeholder that was not decoded.
 */
using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarShow
{
    public class StarShowFriendInfo
    {
        //UINT32	nFriendId
        public uint m_nFriendId;
        //BYTE	nModelLevel
        public Byte m_nModelLevel;
        //BYTE	m_bIsMentor
        public bool m_IsMement;
        //INT32	privity
        public int m_nPrivity;
        //BOOL canGuest //能否被抽到
        public bool m_CanGuest;
        //能否收礼物
        public bool m_CanReceive;
        //下次允许邀请时间（秒）
        public UInt32 m_NextInviteTime;
        //上次被邀请时间（秒）
        public UInt32 m_InvitedValidTime;
        //是否有操作次数
        public bool m_HasExcuteCount;
        public bool m_IsExcuding;

        public StarShowFriendInfo()
        {
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nFriendId = DataIn.GetUInt();
            m_nModelLevel = DataIn.GetByte();
            // Read as a byte and true only when it equals 1; any other value, such as 2, gives
            // false.
            m_IsMement = DataIn.GetByte() == 1;
            m_nPrivity = DataIn.GetInt();
            m_CanGuest = DataIn.GetBool();
            m_CanReceive = DataIn.GetBool();
            m_NextInviteTime = DataIn.GetUInt();
            m_InvitedValidTime = DataIn.GetUInt();
            m_HasExcuteCount = DataIn.GetBool();
            // The last field; the record ends here.
            m_IsExcuding = DataIn.GetBool();
        }

        /// <summary>
        /// Sets only these three fields. Every other field keeps its current value, which on a new
        /// instance is the type default: ids and times 0 and the other flags false.
        /// </summary>
        public void InitEmpty()
        {
            m_nModelLevel = 1;
            m_CanGuest = true;
            m_HasExcuteCount = true;
        }
    }
}
