using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.OneYuan
{
    /// <summary>
    /// One reward of the one-yuan offer as its page shows it: an amount of experience, bound coin
    /// or money, or an item or cloth.
    /// </summary>
    public class OneYuanItemData
    {
        private EOneYuanItemType m_ItemType;
        private int m_nValue;
        private RewardItemElem m_Item;

        public OneYuanItemData(EOneYuanItemType itemType, int value, RewardItemElem item)
        {
            m_ItemType = itemType;
            m_nValue = value;
            m_Item = item;
        }

        public EOneYuanItemType ItemType
        {
            get { return m_ItemType; }
        }

        public int GetValue()
        {
            return m_nValue;
        }

        public RewardItemElem GetItemInfo()
        {
            return m_Item;
        }
    }
}
