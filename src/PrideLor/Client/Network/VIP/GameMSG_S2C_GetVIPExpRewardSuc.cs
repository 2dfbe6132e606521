using System.Collections.Generic;

namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The daily growth bonus, then the reward items and the bound money of the growth reward.
    /// </summary>
    public class GameMSG_S2C_GetVIPExpRewardSuc : GameMsgBase
    {
        public int m_nDailyExpBonus;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
        public int m_nBindMB;

        public GameMSG_S2C_GetVIPExpRewardSuc()
            : base(GameMsgType.MSG_S2C_GetVIPExpRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDailyExpBonus = DataIn.GetInt();
            m_RewardList = DataIn.GetList<RewardItemElem>();
            m_nBindMB = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_GetVIPExpRewardSuc();
        }
    }
}
