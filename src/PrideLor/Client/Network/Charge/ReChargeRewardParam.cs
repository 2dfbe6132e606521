/*
 * Decodes one reward tier: the index and required amount as uints, a ushort-counted list of
 * RewardItemElem entries, then two uint money values. Field order must match the sender exactly,
 * because each read advances the shared buffer.
 */
namespace PrideLor.Client.Network.Charge
{
    using System.Collections.Generic;

    public class ReChargeRewardParam
    {
        public uint m_nRewardIndex;
        public uint m_nNeedMCoin;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
        public uint m_nMoney;
        public uint m_nBindMoney;

        public void doDecode(NetReadBuffer DataIn)
        {
            this.m_nRewardIndex = DataIn.GetUInt();
            this.m_nNeedMCoin = DataIn.GetUInt();
            ushort rewardCount = DataIn.GetUShort();
            // Cleared before refilling so that decoding twice does not merge two lists.
            this.m_RewardList.Clear();
            for (int i = 0; i < rewardCount; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                this.m_RewardList.Add(item);
            }
            this.m_nMoney = DataIn.GetUInt();
            this.m_nBindMoney = DataIn.GetUInt();
        }
    }
}
