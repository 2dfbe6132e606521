/*
 * Decodes the player's group reply in a fixed order: the click place, the full group info, the
 * pending applications, the members, and finally the activity base info. Each list is a ushort
 * count followed by entries that their own types' doDecode reads. The entries are appended to
 * lists that start empty.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The player's own group, sent back for a GameMsg_C2S_RequestMyDanceGroup: the place the
    /// request came from (echoed), then the group as GameMsg_S2C_SendDanceGroupInfo carries it.
    /// </summary>
    public class GameMsg_S2C_DanceGroupInfo : GameMsgBase
    {
        /// <summary>
        /// Read first, before any group data.
        /// </summary>
        public ushort m_ClickPlace;
        public MyDanceGroupInfo m_GroupInfo = new MyDanceGroupInfo();
        public List<DanceGroupMember> m_DanceGroupMemberList = new List<DanceGroupMember>();
        public List<ApplyMemberInfo> m_ApplyMemberList = new List<ApplyMemberInfo>();
        public DanceGroupActivityInfo m_DGAcitivtyInfo = new DanceGroupActivityInfo();

        public GameMsg_S2C_DanceGroupInfo()
            : base(GameMsgType.MSG_S2C_DanceGroupInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ClickPlace = DataIn.GetUShort();
            // doDecodeAll reads the whole group record, and it must finish before the application
            // count is read.
            m_GroupInfo.doDecodeAll(DataIn);
            // On the wire, applications come before members, although the fields are declared the
            // other way round.
            ushort applyCount = DataIn.GetUShort();
            for (int i = 0; i < applyCount; i++)
            {
                ApplyMemberInfo applyInfo = new ApplyMemberInfo();
                applyInfo.doDecode(DataIn);
                m_ApplyMemberList.Add(applyInfo);
            }
            ushort memberCount = DataIn.GetUShort();
            for (int i = 0; i < memberCount; i++)
            {
                DanceGroupMember member = new DanceGroupMember();
                member.doDecode(DataIn);
                m_DanceGroupMemberList.Add(member);
            }
            // Only the base part of the activity is read here. The counters and star lists that
            // GameMsg_S2C_DanceGroupActivityStarGetInfoResult fills stay at their defaults.
            m_DGAcitivtyInfo.doDecodeBaseInfo(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupInfo();
        }
    }
}
