using PrideLor.Client.Logic.Role;

namespace PrideLor.Client.Logic.BusinessCard
{
    /// <summary>
    /// The condition of a card unlocked with items: its value is "itemType,count". TipsArgs are the
    /// two parts as the value gives them.
    /// </summary>
    public class BusinessCardItemCondition : ICondition
    {
        private uint m_ItemType = 0;
        private uint m_Count = 0;
        private object[] m_TipsArgs = new object[0];

        public object[] TipsArgs
        {
            get { return m_TipsArgs; }
        }

        public void Parse(string str)
        {
            string[] parts = (str ?? string.Empty).Split(',');
            m_TipsArgs = parts;
            if (parts.Length >= 2)
            {
                uint.TryParse(parts[0], out m_ItemType);
                uint.TryParse(parts[1], out m_Count);
            }
        }

        /// <summary>
        /// Whether the main player has the items.
        /// </summary>
        public bool IsMet()
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            PlayerItem items = player != null ? player.RoleItem : null;
            return m_ItemType > 0 && items != null && items.GetAllItemTotalCount(m_ItemType) >= m_Count;
        }
    }
}
