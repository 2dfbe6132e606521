/*
 * Decodes one level's description: id, mode byte, music id and difficulty byte, then the join
 * reward through RewardItemAndMoney.doDecode_NoneVIP, then a ushort-counted list of display
 * rewards, each read by RewardItemElem. The reward decoders read from the same buffer, so the size
 * of their data decides where the list count begins.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 关卡信息
    /// </summary>
    public class FairyLevelInfo
    {
        public int m_nLevelId; //关卡ID
        public byte m_nMode; //玩法模式
        public short m_nMusicId; //关卡音乐ID
        public byte m_nDifficulty; //难度
        public RewardItemAndMoney m_JoinReward; //参加奖励
        public List<RewardItemElem> m_ShowRewardList; //额外展示的奖品列表

        public void doDecode(NetReadBuffer DataIn)
        {
            ushort nRewardShowCount = 0;
            RewardItemElem reward = null;

            this.m_nLevelId = DataIn.GetInt();
            this.m_nMode = DataIn.GetByte();
            this.m_nMusicId = DataIn.GetShort();
            this.m_nDifficulty = DataIn.GetByte();
            this.m_JoinReward = new RewardItemAndMoney();
            this.m_JoinReward.doDecode_NoneVIP(DataIn);

            // Read only after the join reward has taken its bytes; a count of 0 gives an empty,
            // non-null list.
            nRewardShowCount = DataIn.GetUShort();
            this.m_ShowRewardList = new List<RewardItemElem>();
            for (int i = 0; i < nRewardShowCount; i++)
            {
                reward = new RewardItemElem();
                reward.doDecode(DataIn);
                this.m_ShowRewardList.Add(reward);
            }
        }
    }
}
