using System.Collections.Generic;

namespace PrideLor.Client.Logic.Medal
{
    /// <summary>
    /// The player's medal score and its rule text, each fetched once, and the medals the server
    /// reports finished.
    /// </summary>
    public class MedalData
    {
        public static int MedalScore = 0;
        public static bool HasGetScore = false;
        public static string ScoreDescribe = string.Empty;
        public static bool HasGetDescribe = false;
        public static List<int> m_CompleteMedalIDList = new List<int>();

        public static bool HasFinishMedal()
        {
            return m_CompleteMedalIDList.Count > 0;
        }

        public static void ClearAllMedalData()
        {
            MedalScore = 0;
            HasGetScore = false;
            ScoreDescribe = string.Empty;
            HasGetDescribe = false;
            m_CompleteMedalIDList = new List<int>();
        }
    }
}
