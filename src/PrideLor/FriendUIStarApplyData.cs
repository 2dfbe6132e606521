/*
 * Public fields for a role's ID, name, sex and VIP state, plus m_IsStar, a 16-bit m_FitDegree and
 * m_bInsertMsgBox, all zero or false at start.
 */
using PrideLor.Client.Common;


namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class FriendUIStarApplyData
            {
                public uint m_nRoleId = 0;
                /// <summary>
                /// Starts null, not empty.
                /// </summary>
                public string m_strRoleName;
                public byte m_bSex = 0;
                public bool m_bIsVIP = false;//是否是vip
                public ushort m_nVIPLevel = 0;//VIP的等级
                public bool m_IsStar = false; //是否是明星
                public ushort m_FitDegree = 0;//匹配度
                public bool m_bInsertMsgBox = false;//管理器已插入了对话框

            }
        }
    }
}
