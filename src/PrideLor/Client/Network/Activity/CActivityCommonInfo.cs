namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The header every activity starts with: its type byte, the picture and weight of its entry on
    /// the activity page, whether it is open, and whether and how it shows as hot. Each subclass
    /// reads its body after it only when the type byte is its own.
    /// </summary>
    public class CActivityCommonInfo
    {
        /// <summary>
        /// The medal activities' type bytes, the same numbers as ActivityType's.
        /// </summary>
        public enum ACTIVITY_TYPE : byte
        {
            TYPE_CUMULATIVE_SPEND_MEDAL = 16,
            TYPE_BUY_ITEM_GOT_MEDAL = 17,
        }

        public byte m_ActivityType;
        public string m_PictureName = string.Empty;
        public int m_Weight;
        public bool m_ActivityOpen;
        public bool m_IsHot;
        public string m_HotPicName = string.Empty;
        public bool m_hasRead;

        public CActivityCommonInfo()
        {
        }

        /// <summary>
        /// A copy of another activity's header, for the activity page's lists.
        /// </summary>
        protected CActivityCommonInfo(CActivityCommonInfo info)
        {
            m_ActivityType = info.m_ActivityType;
            m_PictureName = info.m_PictureName;
            m_Weight = info.m_Weight;
            m_ActivityOpen = info.m_ActivityOpen;
            m_IsHot = info.m_IsHot;
            m_HotPicName = info.m_HotPicName;
            m_hasRead = info.m_hasRead;
        }

        public virtual void doDecode(NetReadBuffer DataIn)
        {
            m_ActivityType = DataIn.GetByte();
            m_PictureName = DataIn.GetPerfixString();
            m_Weight = DataIn.GetInt();
            m_ActivityOpen = DataIn.GetBool();
            m_IsHot = DataIn.GetBool();
            m_HotPicName = DataIn.GetPerfixString();
        }

        public virtual bool CheckSelfActivityType()
        {
            return false;
        }

        public bool IsShowActivity()
        {
            return m_ActivityOpen;
        }
    }
}
