using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Activity;

namespace PrideLor.Client.Logic.Activity
{
    /// <summary>
    /// The inviter's side of the invitation-code reward: the code, how many it has brought in, the
    /// rule text, the reward tiers for that count with their flags, and the model's action.
    /// </summary>
    public class RecruitData
    {
        public static string m_strInvitationCode = string.Empty;
        public static int m_nCumulation = 0;
        public static string m_strInviteRule = string.Empty;
        public static List<BindInvCodeRewardInfo> m_AccumulateRewardList = new List<BindInvCodeRewardInfo>();
        public static string m_AniName = string.Empty;

        public static void SerializableRecruit(GameMsg_S2C_GetInvitationInviterInfoSuc msg)
        {
            m_strInvitationCode = msg.m_strInvitationCode;
            m_nCumulation = msg.m_nCumulation;
            m_strInviteRule = msg.m_strInviteRule;
            m_AccumulateRewardList = msg.m_AccumulateRewardList;
            m_AniName = msg.m_AniName;
        }

        /// <summary>
        /// Sets the flag of the count tier of that level; only count tiers are kept here.
        /// </summary>
        public static void UpdateRewardInfo(RecruitRewardType type, byte level, RecruitRewardFlag flag)
        {
            if (type != RecruitRewardType.Acclumulate)
            {
                return;
            }
            foreach (BindInvCodeRewardInfo info in m_AccumulateRewardList)
            {
                if (info.m_nLevel == level)
                {
                    info.m_nReceivedFlag = (byte)flag;
                }
            }
        }
    }
}
