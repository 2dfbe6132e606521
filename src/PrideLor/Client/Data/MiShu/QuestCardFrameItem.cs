using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// A card frame a quest rewards; m_IsVIP marks a frame of the VIP reward.
    /// </summary>
    public class QuestCardFrameItem : ICardFrameItemInfo
    {
        public bool m_IsVIP;

        private uint m_nCardId;

        public QuestCardFrameItem(uint cardId, bool isVIP)
        {
            m_nCardId = cardId;
            m_IsVIP = isVIP;
        }

        public uint CardId
        {
            get { return m_nCardId; }
        }
    }
}
