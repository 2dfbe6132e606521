namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// State of the special mall's limited-edition sale and group buying, as the server last sent
    /// it. m_LimitedEditionCD counts down in seconds with the game time.
    /// </summary>
    public class MallSpecialData
    {
        public static int m_LimitedEditionState = 0;
        public static string m_LimitedEditionTitle = string.Empty;
        public static float m_LimitedEditionCD = 0f;
        public static bool m_LimitedEditionIf = true;
        public static int m_CurLimitedEditionDay = 1;
        public static int m_GroupBuyingState = 0;

        public static void UpdateCDTime(float deltaTime)
        {
            if (m_LimitedEditionCD > 0f)
            {
                m_LimitedEditionCD -= deltaTime;
            }
        }

        public static void ResetLimitedEditionCache()
        {
            m_LimitedEditionIf = true;
            m_CurLimitedEditionDay = 1;
        }

        public static void ClearMallSpecialData()
        {
            m_LimitedEditionState = 0;
            m_LimitedEditionTitle = string.Empty;
            m_LimitedEditionCD = 0f;
            m_GroupBuyingState = 0;
            ResetLimitedEditionCache();
        }
    }
}
