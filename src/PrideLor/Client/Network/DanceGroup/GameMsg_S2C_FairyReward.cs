/*
 * Level reward message: a reward-type byte, m_nBindMCoin and m_nMoney as ints, then a
 * ushort-counted list of items, each read by RewardItemElem.doDecode.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 服务器发送关卡奖励
    /// </summary>
    public class GameMsg_S2C_FairyReward : GameMsgBase
    {
        public byte m_RewardType;
        public int m_nBindMCoin;
        public int m_nMoney;
        public List<RewardItemElem> m_RewardList;

        public GameMsg_S2C_FairyReward()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_REWARD)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_RewardType = DataIn.GetByte();
            this.m_nBindMCoin = DataIn.GetInt();
            this.m_nMoney = DataIn.GetInt();
            // The count is read only after both amounts. A count of zero leaves an empty, non-null
            // list.
            ushort nRewardCount = DataIn.GetUShort();
            RewardItemElem reward = null;
            this.m_RewardList = new List<RewardItemElem>();
            for (int i = 0; i < nRewardCount; i++)
            {
                reward = new RewardItemElem();
                reward.doDecode(DataIn);
                this.m_RewardList.Add(reward);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyReward();
        }
    }
}
