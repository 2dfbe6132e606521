namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// An entry of the activity page's list: the header of an open activity, copied.
    /// </summary>
    public class AllActivityInfo : CActivityCommonInfo
    {
        public AllActivityInfo(CActivityCommonInfo info)
        {
            m_ActivityType = info.m_ActivityType;
            m_PictureName = info.m_PictureName;
            m_Weight = info.m_Weight;
            m_ActivityOpen = info.m_ActivityOpen;
            m_IsHot = info.m_IsHot;
            m_HotPicName = info.m_HotPicName;
            m_hasRead = info.m_hasRead;
        }
    }
}
