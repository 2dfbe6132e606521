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
        }

        public static void RequestInvestCount()
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_InvestorsCount());
        }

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
                LoveFundData.InvestNeedCount = res.m_InvestNeedMoney;
                LoveFundData.InvestRewardCount = res.m_InvestRewardMoney;
                LoveFundData.m_FundRewardInfoList = res.m_FundRewardInfoList;
                LoveFundData.m_PlatformTypeList = res.m_PlatformTypeList;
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
                LoveFundData.AllCount = res.m_AllCount;
                LoveFundData.m_ReceivedIndexList = res.m_RewardIndexList;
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
                LoveFundData.InvestTimeLength = (long)res.m_CurTime - res.m_InvestTime;
            }
        }
    }
}
