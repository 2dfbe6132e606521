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
        }

        private void OnFlipCardConfig(GameMsgBase msg)
        {
            GameMsg_S2C_SendFlipCardConfig res = msg as GameMsg_S2C_SendFlipCardConfig;
            if (res != null)
            {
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
                LuckyToFlipData.HasRedPoint = res.m_RedPointState != 0;
                LuckyToFlipData.TotalScore = res.m_TotalScore;
                LuckyToFlipData.TotalNum = res.m_TotalNum;
                LuckyToFlipData.HasRefreshNum = res.m_HasRefreshNum;
                LuckyToFlipData.IsFirstFlipCard = res.m_IsFirstFlipCard;
                LuckyToFlipData.TimeStamp = res.m_TimeStamp;
                LuckyToFlipData.IsGetSuperReward = res.m_IsGetSuperReward;
                LuckyToFlipData.CardIdDict = res.m_CardIdDict;
            }
        }

        private void OnLuckyPlayerInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetLuckyPlayerList res = msg as GameMsg_S2C_GetLuckyPlayerList;
            if (res != null && res.m_LuckyPlayerInfoList != null)
            {
                LuckyToFlipData.LuckyPlayerInfoList = res.m_LuckyPlayerInfoList;
            }
        }
    }
}
