/*
 * Registers six flip-card replies and copies each into LuckyToFlipData's static fields. The
 * configuration and card-info replies replace whole sets of values. The flip and refresh replies
 * change only what they touch, and are dropped when their error code is non-zero. Two replies
 * write the red point flag, so whichever arrives last decides it.
 */
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.LuckyToFlip;

namespace PrideLor.Client.Logic.LuckyToFlip
{
    /// <summary>
    /// Keeps LuckyToFlipData in step with the flip configuration, the red point state and the
    /// player's card state from the server.
    /// </summary>
    public class LuckyToFlipLoigc : BaseLogic
    {
        public LuckyToFlipLoigc(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static LuckyToFlipLoigc CreateLogic(NetMsgObserver netObserver)
        {
            return new LuckyToFlipLoigc(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FlipCardConfig, OnFlipCardConfig);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FlipCardRedPointState, OnRedPointState);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LuckyCardInfo, OnLuckyCardInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LuckyPlayerInfo, OnLuckyPlayerInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FlipCard, OnFlipCard);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshCard, OnRefreshCard);
        }

        private void OnFlipCardConfig(GameMsgBase msg)
        {
            GameMsg_S2C_SendFlipCardConfig res = msg as GameMsg_S2C_SendFlipCardConfig;
            if (res != null)
            {
                // Each configuration part is taken by reference from the reply, all at once;
                // nothing is merged with an earlier configuration.
                LuckyToFlipData.ExtraConfig = res.m_ExtraConfig;
                LuckyToFlipData.ViewConfig = res.m_ViewConfig;
                LuckyToFlipData.FlipCardConfig = res.m_FlipCardConfig;
                LuckyToFlipData.ActTimeConfig = res.m_ActTimeConfig;
                LuckyToFlipData.SuperRewardConfig = res.m_SuperRewardConfig;
                LuckyToFlipData.AggregateRewardConfig = res.m_AggregateRewardConfig;
                LuckyToFlipData.RefreshCardConfig = res.m_RefreshCardConfig;
            }
        }

        /// <summary>
        /// Any state other than 0 shows the red point.
        /// </summary>
        private void OnRedPointState(GameMsgBase msg)
        {
            GameMsg_S2C_RedPointState res = msg as GameMsg_S2C_RedPointState;
            if (res != null)
            {
                LuckyToFlipData.HasRedPoint = res.m_nState != 0;
            }
        }

        private void OnLuckyCardInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetLuckyCard res = msg as GameMsg_S2C_GetLuckyCard;
            if (res != null)
            {
                // Same rule as OnRedPointState: any non-zero state shows the red point.
                LuckyToFlipData.HasRedPoint = res.m_RedPointState != 0;
                LuckyToFlipData.TotalScore = res.m_TotalScore;
                LuckyToFlipData.TotalNum = res.m_TotalNum;
                LuckyToFlipData.HasRefreshNum = res.m_HasRefreshNum;
                LuckyToFlipData.IsFirstFlipCard = res.m_IsFirstFlipCard;
                LuckyToFlipData.TimeStamp = res.m_TimeStamp;
                LuckyToFlipData.IsGetSuperReward = res.m_IsGetSuperReward;
                // Replaces the whole board held before; OnFlipCard then updates it card by card.
                LuckyToFlipData.CardIdDict = res.m_CardIdDict;
            }
        }

        private void OnLuckyPlayerInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetLuckyPlayerList res = msg as GameMsg_S2C_GetLuckyPlayerList;
            // A reply without a list keeps the previous list rather than clearing it.
            if (res != null && res.m_LuckyPlayerInfoList != null)
            {
                LuckyToFlipData.LuckyPlayerInfoList = res.m_LuckyPlayerInfoList;
            }
        }

        /// <summary>
        /// The cards a flip turned are on the board from now on (the next flip's price counts
        /// them), and each card keeps the rewards it gave for its tips.
        /// </summary>
        private void OnFlipCard(GameMsgBase msg)
        {
            GameMsg_S2C_FlipCard res = msg as GameMsg_S2C_FlipCard;
            if (res != null && res.m_ErrorCode == 0)
            {
                foreach (FlipCardRewardInfo info in res.m_FlipCardReward)
                {
                    // Only None and Rare rewards are put on the board in CardIdDict, replacing
                    // what that card held there. Every reward, of any type, is appended to the
                    // card's list below.
                    if (info.m_RewardType == FlipRewardType.None || info.m_RewardType == FlipRewardType.Rare)
                    {
                        LuckyToFlipData.CardIdDict[info.m_CardId] = info;
                    }
                    // The list is made on a card's first reward, so a card that gives several
                    // rewards in one flip or over several flips keeps them all.
                    if (!LuckyToFlipData.FlipCardRewardInfoDic.ContainsKey(info.m_CardId))
                    {
                        LuckyToFlipData.FlipCardRewardInfoDic[info.m_CardId] = new List<FlipCardRewardInfo>();
                    }
                    LuckyToFlipData.FlipCardRewardInfoDic[info.m_CardId].Add(info);
                }
                // Cleared only after a successful flip; a failed flip leaves the value the last
                // card-info reply set.
                LuckyToFlipData.IsFirstFlipCard = false;
            }
        }

        /// <summary>
        /// The reply carries the count of refreshes done, which prices the next one.
        /// </summary>
        private void OnRefreshCard(GameMsgBase msg)
        {
            GameMsg_S2C_RefreshCard res = msg as GameMsg_S2C_RefreshCard;
            if (res != null && res.m_ErrorCode == 0)
            {
                // A failed refresh keeps the old count.
                LuckyToFlipData.HasRefreshNum = res.m_HasRefreshNum;
            }
        }
    }
}
