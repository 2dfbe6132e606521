/*
 * Decodes one star reward tier: index, gained flag, required stars, a ushort-counted list of
 * reward items, then money.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Network.Lantern
{
    public class LanternStarRewardInfo
    {
        public byte m_RewardIndex;
        public bool m_HasGained;
        public ushort m_StarDemanded;
        public int m_Money;
        public List<RewardItemElem> m_Reward = new List<RewardItemElem>();

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_RewardIndex = DataIn.GetByte();
            m_HasGained = DataIn.GetBool();
            m_StarDemanded = DataIn.GetUShort();
            ushort count = DataIn.GetUShort();
			for (int i = 0; i < count; i++)
            {
                RewardItemElem tempReward = new RewardItemElem();
                tempReward.doDecode(DataIn);
                m_Reward.Add(tempReward);
            }
            
            // Money comes after the item list, so every RewardItemElem must consume exactly its
            // own bytes, or this value is read from the wrong position.
            m_Money = DataIn.GetInt();
        }
    }
}
