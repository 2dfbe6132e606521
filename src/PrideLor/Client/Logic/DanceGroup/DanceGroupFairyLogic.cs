/*
 * Copies five server messages into the static DanceGroupFairyData, one handler per message. Each
 * handler overwrites its fields and does nothing else: no event is raised and no UI is touched.
 * The config message sets the level cap, the default challenge count and the buy cost. The state
 * and challenge notices set the current state, the current level and the challenges left. The rank
 * rule text and whether a last reward is waiting each come in their own reply.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// 探险岛: the fairy land config and state, kept in DanceGroupFairyData for the fairy screen.
    /// </summary>
    public class DanceGroupFairyLogic : BaseLogic
    {
        public DanceGroupFairyLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static DanceGroupFairyLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new DanceGroupFairyLogic(netObserver);
        }

        /// <summary>
        /// Each handler casts with as and ignores messages of any other type.
        /// </summary>
        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_CONFIG, OnFairyConfig);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLandStateNotify, OnFairyState);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLandChanllegeTimesNotify, OnFairyChallengeNotify);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_RANK_CONFIG, OnFairyRankRule);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_CHECKISINRANK, OnFairyCheckReward);
        }

        private void OnFairyCheckReward(GameMsgBase msg)
        {
            GameMsg_S2C_FairyCheckReward res = msg as GameMsg_S2C_FairyCheckReward;
            if (res != null)
            {
                // Overwritten on every reply, whether true or false.
                DanceGroupFairyData.m_HasLastReward = res.m_bHasReward;
            }
        }

        private void OnFairyRankRule(GameMsgBase msg)
        {
            GameMsg_S2C_FairyRankRule res = msg as GameMsg_S2C_FairyRankRule;
            if (res != null)
            {
                // The rule text is stored exactly as received.
                DanceGroupFairyData.m_strRankRule = res.m_strRule;
            }
        }

        private void OnFairyConfig(GameMsgBase msg)
        {
            GameMsg_S2C_FairyConfig res = msg as GameMsg_S2C_FairyConfig;
            if (res != null)
            {
                DanceGroupFairyData.m_nMaxLevel = res.m_nMaxLevel;
                // The default count goes to m_nMaxChallenge, while m_nLeftChallenge is set by the
                // challenge notice, so the two can differ until a notice arrives.
                DanceGroupFairyData.m_nMaxChallenge = res.m_nDefaultChallengeCount;
                DanceGroupFairyData.m_nBuyCostType = res.m_nBuyCostType;
                DanceGroupFairyData.m_nBuyCost = res.m_nBuyCost;
            }
        }

        private void OnFairyChallengeNotify(GameMsgBase msg)
        {
            GameMsg_S2C_FairyChanllegeNotify res = msg as GameMsg_S2C_FairyChanllegeNotify;
            if (res != null)
            {
                // Replaces the remaining count outright; nothing here counts challenges down.
                DanceGroupFairyData.m_nLeftChallenge = res.m_nChanllegeCount;
            }
        }

        private void OnFairyState(GameMsgBase msg)
        {
            GameMsg_S2C_FairyStateNotify res = msg as GameMsg_S2C_FairyStateNotify;
            if (res != null)
            {
                // The state is cast to FairyState without checking, so a value outside the enum is
                // stored as it is.
                DanceGroupFairyData.m_FairyState = (FairyState)res.m_nState;
                DanceGroupFairyData.m_nCurLevelId = res.m_nCurLevel;
            }
        }
    }
}
