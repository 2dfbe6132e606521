/*
 * Plain data holder pairing a role's ID, VIP flag and level, name and tip text with an optional
 * ISecondFlagToWorld, which stays null unless assigned.
 */
using System;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class BackToWorldData
            {
                public UInt32 m_nRoleID = 0U;
                public Boolean m_bIsVIP = false;
                public UInt16 m_nVIPLevel = 0;
                public String m_strRoleName = String.Empty;
                public String m_strTips = String.Empty;
                public ISecondFlagToWorld m_SecondFlagToWorld = null;
            }
        }
    }
}
