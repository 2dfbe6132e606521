/*
 * Handles tourist reward messages: RequsetTouristReward sends the request and starts a wait on the
 * success reply, and the two registered handlers copy reward results into VisitorRewardData for
 * later display.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Visitor;
using PrideLor.Client.Logic.Visitor;
using PrideLor.Client.Logic.Loading;

namespace PrideLor.Client.Logic.Visitor
{
    public class VisitorLogic : BaseLogic
    {
        public VisitorLogic(NetMsgObserver netObserver) : base(netObserver)
		{
		}

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTouristRewardSuc, new NetMsgProcessor(ShowBindUserReward));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TouristRewardInfoSuc, new NetMsgProcessor(GetRewardInfo));
        }

        public static VisitorLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new VisitorLogic(netObserver);
        }

        public static void RequsetTouristReward()
        {
            GameMsg_C2S_RequestTouristReward touristReward = new GameMsg_C2S_RequestTouristReward();
            NetworkMgr.SendMsg(touristReward);

	        // The wait is keyed to the success message type that ShowBindUserReward handles.
	        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetTouristRewardSuc);
        }

        private void ShowBindUserReward(GameMsgBase msg)
        {
            GameMsg_S2C_GetTouristRewardSuc rewardResult = msg as GameMsg_S2C_GetTouristRewardSuc;
            if(rewardResult != null)
            {
                // The result type is stored for every reply, but the reward items and money are
                // replaced only when it is 0; any other value leaves earlier reward data in place.
                VisitorRewardData.ResultType = rewardResult.m_ResultType;
                if (0 == rewardResult.m_ResultType)
                {
                    VisitorRewardData.SerializeRewardData(rewardResult.m_Rewards, rewardResult.m_Money, rewardResult.m_BindMB);
                }
            }
        }

        private void GetRewardInfo(GameMsgBase msg)
        {
            GameMsg_S2C_TouristRewardInfo rewardResult = msg as GameMsg_S2C_TouristRewardInfo;
            if(rewardResult != null)
            {
                // Reward info is stored without any result check, overwriting the earlier list and
                // amounts.
                VisitorRewardData.SerializeRewardData(rewardResult.m_Rewards, rewardResult.m_Money, rewardResult.m_BindMB);
            }
        }
    }
}
