using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// 探险岛数据: the number of chapters, whether the fairy land is open and the chapter the group
    /// has reached, as the server last reported them.
    /// </summary>
    public class DanceGroupFairyData
    {
        public static int m_nMaxLevel = 0;
        public static FairyState m_FairyState = FairyState.None;
        public static int m_nCurLevelId = 0;
    }
}
