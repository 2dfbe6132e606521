/*
 * Sends the love fund's three requests through NetworkMgr and writes each reply into
 * LoveFundData's static fields. The configuration reply rebuilds the reward table as an
 * investor-count list and a hold-time list. Later state replies find rows in both lists by reward
 * index through SetRewardState, so they can only mark rows a configuration reply has already
 * built. LoveFundData.RefreshCountRewardState is called after the configuration reply and after
 * each reward-state update.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.LoveFund;

namespace PrideLor.Client.Logic.LoveFund
{
    /// <summary>
    /// Sends the love fund's requests and keeps LoveFundData in step with the replies; the fund
    /// window and the shortcut bar redraw from it on the same replies.
    /// </summary>
    public class LoveFundLogic : BaseLogic
    {
        public LoveFundLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static LoveFundLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new LoveFundLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetInvestmentConfige, OnGetInvestmentConfig);
            NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_InvestIsNew, OnInvestIsNew);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InvestorsCountResult, OnInvestorsCount);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateRewardState, OnUpdateRewardState);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InvestorReceiveStateResult, OnInvestorReceiveState);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetInvestmentRewardResult, OnGetInvestmentReward);
        }

        /// <summary>
        /// Sends only; the count comes back in OnInvestorsCount, which keeps it only when m_Error
        /// is 0.
        /// </summary>
        public static void RequestInvestCount()
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_InvestorsCount());
        }

        /// <summary>
        /// The reply arrives in OnInvestorReceiveState, which marks rows in both reward lists.
        /// </summary>
        public static void RequestRewardState()
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_GetInvestorReceiveState());
        }

        /// <summary>
        /// Index 0 asks for the investment's own return, any other the reward of that index.
        /// </summary>
        public static void RequestReceiveReward(uint index)
        {
            GameMsg_C2S_GetInvestmentReward msg = new GameMsg_C2S_GetInvestmentReward();
            msg.m_FundIndex = index;
            NetworkMgr.SendMsg(msg);
        }

        private void OnGetInvestmentConfig(GameMsgBase msg)
        {
            GameMsg_S2C_GetInvestmentConfige res = msg as GameMsg_S2C_GetInvestmentConfige;
            if (res != null)
            {
                // The whole table comes from the reply. The two lists below are made of new
                // objects each time, so states that SetRewardState set on earlier rows are not
                // carried over to these rows.
                LoveFundData.InvestNeedCount = res.m_InvestNeedMoney;
                LoveFundData.InvestRewardCount = res.m_InvestRewardMoney;
                LoveFundData.m_FundRewardInfoList = res.m_FundRewardInfoList;
                LoveFundData.m_PlatformTypeList = res.m_PlatformTypeList;
                // The fund window shows the table in two grids: investor-count rows and hold-time rows.
                LoveFundData.CountList = new List<PeapleCountReward>();
                LoveFundData.DurationList = new List<DurationRewardInfo>();
                // Rows whose type is neither CountReward nor TimeReward stay only in
                // m_FundRewardInfoList and reach neither grid.
                for (int i = 0; i < res.m_FundRewardInfoList.Count; i++)
                {
                    FundRewardBaseInfo info = res.m_FundRewardInfoList[i];
                    if (info.m_FundRewardType == (byte)FundRewardType.CountReward)
                    {
                        PeapleCountReward reward = new PeapleCountReward();
                        reward.m_nFundRewardIndex = info.m_nFundRewardIndex;
                        reward.m_nNeedPeolpleCount = info.m_nNeedPeolpleCount;
                        reward.m_BindMB = info.m_BindMB;
                        LoveFundData.CountList.Add(reward);
                    }
                    else if (info.m_FundRewardType == (byte)FundRewardType.TimeReward)
                    {
                        DurationRewardInfo reward = new DurationRewardInfo();
                        reward.m_nFundRewardIndex = info.m_nFundRewardIndex;
                        reward.m_NeedTime = info.m_NeedTime;
                        reward.m_MB = info.m_MB;
                        LoveFundData.DurationList.Add(reward);
                    }
                }
                // Called after both lists are filled, so it works on the new count rows.
                LoveFundData.RefreshCountRewardState();
            }
        }

        private void OnInvestIsNew(GameMsgBase msg)
        {
            GameMsg_S2C_InvestIsNew res = msg as GameMsg_S2C_InvestIsNew;
            if (res != null)
            {
                LoveFundData.IsNewFund = res.m_IsNew;
            }
        }

        private void OnInvestorsCount(GameMsgBase msg)
        {
            GameMsg_S2C_InvestorsCountResult res = msg as GameMsg_S2C_InvestorsCountResult;
            // A reply with a non-zero m_Error leaves the last known AllCount in place.
            if (res != null && res.m_Error == 0)
            {
                LoveFundData.AllCount = res.m_AllCount;
            }
        }

        private void OnUpdateRewardState(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateRewardState res = msg as GameMsg_S2C_UpdateRewardState;
            if (res != null)
            {
                // The received-index list is replaced whole by the server's, then
                // RefreshCountRewardState is called with both the total and the list already
                // updated.
                LoveFundData.AllCount = res.m_AllCount;
                LoveFundData.m_ReceivedIndexList = res.m_RewardIndexList;
                LoveFundData.RefreshCountRewardState();
            }
        }

        /// <summary>
        /// m_IsInvest carries the FundInvestState; the fund has been held from m_InvestTime until
        /// the server's m_CurTime.
        /// </summary>
        private void OnInvestorReceiveState(GameMsgBase msg)
        {
            GameMsg_S2C_InvestorReceiveStateResult res = msg as GameMsg_S2C_InvestorReceiveStateResult;
            if (res != null)
            {
                LoveFundData.CurInvestState = (FundInvestState)res.m_IsInvest;
                // The subtraction is done in long, so an m_CurTime of 1000 with an m_InvestTime of
                // 1200 gives -200.
                LoveFundData.InvestTimeLength = (long)res.m_CurTime - res.m_InvestTime;
                // Each listed reward id is marked in whichever list holds it; an id found in
                // neither list changes nothing.
                for (int i = 0; i < res.m_FundStateList.Count; i++)
                {
                    SetRewardState(res.m_FundStateList[i].m_FundRewardID, (FundReceiveState)res.m_FundStateList[i].m_ReceiveState);
                }
            }
        }

        /// <summary>
        /// Index 0 is the investment's own return; any other index is a row of the reward table,
        /// taken now.
        /// </summary>
        private void OnGetInvestmentReward(GameMsgBase msg)
        {
            GameMsg_S2C_GetInvestmentRewardResult res = msg as GameMsg_S2C_GetInvestmentRewardResult;
            if (res != null && res.m_Error == 0)
            {
                // A return of 0 only moves the investment state to AlreadyInvest and is never
                // added to m_ReceivedIndexList.
                if (res.m_FundIndex == 0)
                {
                    LoveFundData.CurInvestState = FundInvestState.AlreadyInvest;
                }
                else
                {
                    // The Contains check keeps the index from being listed twice when a state
                    // update has already listed it or the same reply arrives again.
                    if (!LoveFundData.m_ReceivedIndexList.Contains(res.m_FundIndex))
                    {
                        LoveFundData.m_ReceivedIndexList.Add(res.m_FundIndex);
                    }
                    SetRewardState(res.m_FundIndex, FundReceiveState.HasReceive);
                }
            }
        }

        /// <summary>
        /// Marks every row carrying this index in both lists, not just the first match; an index in
        /// neither list changes nothing.
        /// </summary>
        private static void SetRewardState(uint index, FundReceiveState state)
        {
            foreach (DurationRewardInfo reward in LoveFundData.DurationList)
            {
                if (reward.m_nFundRewardIndex == index)
                {
                    reward.m_FundState = state;
                }
            }
            foreach (PeapleCountReward reward in LoveFundData.CountList)
            {
                if (reward.m_nFundRewardIndex == index)
                {
                    reward.m_FundState = state;
                }
            }
        }
    }
}
