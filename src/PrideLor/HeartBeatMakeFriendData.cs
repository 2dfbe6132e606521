/*
 * Public fields for a friend's ID, sex byte, VIP flag and level, and name, starting at zero, false
 * and an empty string.
 */
using UnityEngine;
using System;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {

            public class HeartBeatMakeFriendData
            {
                public uint m_FriendID = 0;
                public byte m_FriendSex = 0;
                public bool m_IsVip = false;
                public ushort m_VipLev = 0;
                public string m_FriendName = String.Empty;
            }
        }
    }
}
