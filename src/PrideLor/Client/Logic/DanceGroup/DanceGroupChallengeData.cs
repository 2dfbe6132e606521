namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// The result of the dance group challenge stage just danced, dropped when the player leaves
    /// it.
    /// </summary>
    public static class DanceGroupChallengeData
    {
        public static ScoreInfo m_ScoreInfo;

        public static void ClearChallengeScoreInfo()
        {
            m_ScoreInfo = null;
        }
    }
}
