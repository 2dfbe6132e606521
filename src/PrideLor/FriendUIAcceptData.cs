/*
 * Same fields as FriendUIApplyData plus m_CallToID, a 16-bit value; every field is public, and the
 * name starts as an empty string.
 */
using UnityEngine;
using System;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class FriendUIAcceptData
            {
                public uint m_nRoleId = 0;
                public byte m_bSex = 0;
                public string m_strRoleName = String.Empty;
                public ushort m_CallToID = 0;
                public bool m_bIsVIP = false;
                public ushort m_nVIPLevel = 0;
                public bool m_bInsertMsgBox = false;
            }
        }
    }
}
