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
        public static FairyGuideStep m_CurGuideStep = FairyGuideStep.None;
        public static bool m_HasLastReward = false;
        public static int m_nLeftChallenge = 0;
        public static int m_nMaxChallenge = 0;

        /// <summary>
        /// The challenges left today, as the server last told.
        /// </summary>
        public static int GetLeftChallege()
        {
            return m_nLeftChallenge;
        }

        /// <summary>
        /// The challenges a day gives.
        /// </summary>
        public static int GetMaxChallenge()
        {
            return m_nMaxChallenge;
        }

        /// <summary>
        /// From a fairy room back to the fairy land's screen: the world scene is entered again
        /// with the fairy window open over it.
        /// </summary>
        public static void RequestGoToFairy(BackToWorldData dataBTW)
        {
            if (CommonLogicData.UnityLogic != null)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(CommonLogicData.UnityLogic.BackToWorld(UIFlag.ui_dancegroup_fairy, dataBTW));
            }
        }

        /// <summary>
        /// Back to nothing known, as before the server's first report (on logout).
        /// </summary>
        public static void ClearAllData()
        {
            m_nMaxLevel = 0;
            m_FairyState = FairyState.None;
            m_nCurLevelId = 0;
            m_CurGuideStep = FairyGuideStep.None;
            m_HasLastReward = false;
            m_nLeftChallenge = 0;
            m_nMaxChallenge = 0;
        }
    }
}
