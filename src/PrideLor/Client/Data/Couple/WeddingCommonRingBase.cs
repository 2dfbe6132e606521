using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// A common wedding ring: the ring item, the item it levels up to, its title, the intimacy it
    /// needs and what the level-up costs.
    /// </summary>
    public class WeddingCommonRingBase
    {
        public int Index;
        public uint RingID;
        public uint AdvancedRingID;
        public int TitleID;
        public uint Intimacy;
        public CItemReward ConsumeItem;
        public CRewardMoneyElem RewardMoneyElem;
    }
}
