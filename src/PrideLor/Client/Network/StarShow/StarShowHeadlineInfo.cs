/*
 * Decodes the Star Show headline block: a state byte, flags, counters and a deadline, then two
 * count-prefixed role lists. The lists are stored under Male and then Female, in that fixed wire
 * order, and m_nHeadlineCount adds both counts.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarShow
{
    public class StarShowHeadlineInfo
    {
        public StarShowState m_nState;
        //Boolean	isLoading //选秀数据加载完成，可以进入选秀
        public bool m_IsLoading;
        //Boolean	bIsSingup //已经报名 false没有报名
        public bool m_HasSignUp;
        //UINT16	nStarReward
        public UInt16 m_nRewardCount;
        //UINT32	nSignupCount //选秀报名人数
        public UInt32 m_nSignupCount;
        //UINT32 nDeadline
        public UInt32 m_nDeadline;
        //Map<Sex_Type, HeadlineRoleList>  头条列表
        public Dictionary<Sex_Type, List<StarShowHeadlineRole>> m_HeadLineRoleDic;

        /// <summary>
        /// Added to during doDecode rather than reset. Decoding the same instance twice keeps
        /// growing it: 3 male and 2 female roles give 5 after the first decode and 10 after the
        /// second.
        /// </summary>
        public int m_nHeadlineCount;

        public StarShowHeadlineInfo()
        {
        }

        /// <summary>
        /// DataIn must not be null; the fields are read before the role lists.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            StarShowHeadlineRole headlinRole = null;
            UInt16 nRoleCount = 0;
            m_nState = (StarShowState)DataIn.GetByte();
            m_IsLoading = DataIn.GetBool();
            m_HasSignUp = DataIn.GetBool();
            m_nRewardCount = DataIn.GetUShort();
            m_nSignupCount = DataIn.GetUInt();
            m_nDeadline = DataIn.GetUInt();
            // A new dictionary per decode, so Add cannot hit an existing key.
            m_HeadLineRoleDic = new Dictionary<Sex_Type, List<StarShowHeadlineRole>>();


            List<StarShowHeadlineRole> roleList = new List<StarShowHeadlineRole>();


            nRoleCount = DataIn.GetUShort();
            m_nHeadlineCount += nRoleCount;
            for (int i = 0; i < nRoleCount; ++i)
            {
                headlinRole = new StarShowHeadlineRole();
                headlinRole.doDecode(DataIn);
                roleList.Add(headlinRole);
            }
            // The first list is always filed under Male.
            m_HeadLineRoleDic.Add(Sex_Type.Male, roleList);

            // A new list, so the Female entry does not share the Male list instance.
            roleList = new List<StarShowHeadlineRole>();


            nRoleCount = DataIn.GetUShort();
            m_nHeadlineCount += nRoleCount;
            for (int i = 0; i < nRoleCount; ++i)
            {
                headlinRole = new StarShowHeadlineRole();
                headlinRole.doDecode(DataIn);
                roleList.Add(headlinRole);
            }
            // The second list is always filed under Female.
            m_HeadLineRoleDic.Add(Sex_Type.Female, roleList);
        }

    }
}
