/*
 * Mutable record of a role's ID, name, sex, call-to ID and VIP state, plus the flags
 * m_bInsertMsgBox and m_IsAgreed, both starting false.
 */
using UnityEngine;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class FriendUIStarAcceptData
            {
                public uint m_nRoleId = 0;
                /// <summary>
                /// This field has no initializer, so the name is null until assigned.
                /// </summary>
                public string m_strRoleName;//角色名
                public byte m_bSex = 0;
                public ushort m_CallToID = 0;//我叫你的昵称

                public bool m_bIsVIP = false;//是否是vip
                public ushort m_nVIPLevel = 0;//vip等级是什么
                public bool m_bInsertMsgBox = false;//管理器已插入了对话框
                public bool m_IsAgreed = false;
            }
        }
    }
}
