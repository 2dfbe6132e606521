/*
 * Registers three ranking replies: reward info, the models' action config and the top-one info.
 * Each message is cast to its type and handed to the matching RankingData method, which reads it
 * into RankingData's static state. Messages of another type are ignored.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Ranking;

namespace PrideLor.Client.Logic.Rank
{
    /// <summary>
    /// 排行榜: the reward table and the models' action config into RankingData. The ranking screen
    /// takes the ranking types and top-one replies itself.
    /// </summary>
    public class RankingLogic : BaseLogic
    {
        public RankingLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static RankingLogic CreatLogic(NetMsgObserver netObserver)
        {
            return new RankingLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRankingRewardInfoSuc, OnGetRewardInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RoleActionConfigResult, OnRoleActionConfig);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTopOneInfoResult, OnGetTopOneInfo);
        }

        private void OnGetRewardInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetRankingRewardInfoSuc res = msg as GameMsg_S2C_GetRankingRewardInfoSuc;
            if (res != null)
            {
                RankingData.SerializeRewardInfo(res);
            }
        }

        private void OnRoleActionConfig(GameMsgBase msg)
        {
            // The config reply's class is GameMSG_S2C_RankRoleActionConfig, a name that does not
            // match the message ID it is registered under.
            GameMSG_S2C_RankRoleActionConfig res = msg as GameMSG_S2C_RankRoleActionConfig;
            if (res != null)
            {
                RankingData.SerializeActionConfig(res);
            }
        }

        private void OnGetTopOneInfo(GameMsgBase msg)
        {
            GameMSG_S2C_GetTopOneInfoResult res = msg as GameMSG_S2C_GetTopOneInfoResult;
            if (res != null)
            {
                RankingData.SerializeTopOneInfo(res);
            }
        }
    }
}
