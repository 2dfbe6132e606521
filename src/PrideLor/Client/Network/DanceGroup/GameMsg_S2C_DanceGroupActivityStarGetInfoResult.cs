/*
 * Decodes the star activity reply. It reads a ushort error code and, only when that code is 0, the
 * whole activity into m_ActivityInfo. The activity is read in this order: the base info, eight
 * ushort counters, the rule string, a counted list of star tiers, a counted list of per-level
 * packet rewards, the opened packet levels, and a reward list. On a nonzero code nothing after the
 * code is read, and the activity keeps its constructed defaults.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The star activity: error code, then the activity in DanceGroupActivityInfo's field order.
    /// </summary>
    public class GameMsg_S2C_DanceGroupActivityStarGetInfoResult : GameMsgBase
    {
        /// <summary>
        /// Any nonzero value means the activity fields were never filled.
        /// </summary>
        public ushort m_nErrorCode;
        public DanceGroupActivityInfo m_ActivityInfo = new DanceGroupActivityInfo();

        public GameMsg_S2C_DanceGroupActivityStarGetInfoResult()
            : base(GameMsgType.MSG_S2C_DanceGroupActivityStarGetInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetUShort();
            // Both branches end in returning true, so callers must check the error code
            // themselves.
            if (m_nErrorCode == 0)
            {
                // The same base decoder that GameMsg_S2C_DanceGroupInfo uses for its activity
                // tail. It has to come before the counters.
                m_ActivityInfo.doDecodeBaseInfo(DataIn);
                m_ActivityInfo.m_nNormalCount = DataIn.GetUShort();
                m_ActivityInfo.m_nTotalNormalCount = DataIn.GetUShort();
                m_ActivityInfo.m_nMoneyCount = DataIn.GetUShort();
                m_ActivityInfo.m_nTotalMoneyCount = DataIn.GetUShort();
                m_ActivityInfo.m_nMoneyNum = DataIn.GetUShort();
                m_ActivityInfo.m_nMCoinCount = DataIn.GetUShort();
                m_ActivityInfo.m_nMCoinNum = DataIn.GetUShort();
                m_ActivityInfo.m_nTotalMCoinCount = DataIn.GetUShort();
                m_ActivityInfo.m_strRuleContent = DataIn.GetPerfixString();
                // A ushort count of star tiers follows, then each tier as three ushorts for level,
                // progress and the low value, then two more ushorts and a name.
                ushort starCount = DataIn.GetUShort();
                for (int i = 0; i < starCount; i++)
                {
                    DanceGroupActivityStarBaseInfo star = new DanceGroupActivityStarBaseInfo();
                    star.m_nStarLevel = DataIn.GetUShort();
                    star.m_nProgressValue = DataIn.GetUShort();
                    star.m_conLow = DataIn.GetUShort();
                    star.m_conMid = DataIn.GetUShort();
                    star.m_conHigh = DataIn.GetUShort();
                    star.m_strName = DataIn.GetPerfixString();
                    // Stored under the star level read from the wire rather than appended. If two
                    // tiers both carry level 1, the second replaces the first, so fewer entries
                    // can remain than starCount.
                    m_ActivityInfo.m_starBaseInfoList[star.m_nStarLevel] = star;
                }
                // A ushort count of packet entries. Each entry is a ushort star level followed by
                // its reward list.
                ushort packetCount = DataIn.GetUShort();
                for (int i = 0; i < packetCount; i++)
                {
                    ushort starLevel = DataIn.GetUShort();
                    // Uses the same replace-by-level rule, so a repeated level keeps only its last
                    // reward list.
                    m_ActivityInfo.m_packetRewardList[starLevel] = DataIn.GetList<RewardItemElem>();
                }
                // Uses GetList with an explicit ushort reader, while the reward lists use the
                // overload without one.
                m_ActivityInfo.m_openPacketList = DataIn.GetList<ushort>(buffer => buffer.GetUShort());
                m_ActivityInfo.m_rewardList = DataIn.GetList<RewardItemElem>();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupActivityStarGetInfoResult();
        }
    }
}
