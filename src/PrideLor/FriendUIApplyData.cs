/*
 * Public fields for a role's ID, sex byte, name and VIP state, plus an m_bInsertMsgBox flag; the
 * name starts empty rather than null.
 */
using UnityEngine;
using PrideLor.Client.Common;
using System;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class FriendUIApplyData
            {
                public uint m_nRoleId = 0;
                public byte m_bSex = 0;
                public string m_strRoleName = String.Empty;
                public bool m_bIsVIP = false;
                public ushort m_nVIPLevel = 0;
                public bool m_bInsertMsgBox = false;
            }
        }
    }
}
