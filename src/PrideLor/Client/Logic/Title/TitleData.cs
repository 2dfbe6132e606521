using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Title;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Title
{
    /// <summary>
    /// The main player's titles: the one worn and the seconds each owned title has left (-1 for
    /// one that never runs out). A title not owned has 0 left.
    /// </summary>
    public class TitleData
    {
        private static Dictionary<uint, float> s_SurplusTimes = new Dictionary<uint, float>();
        private static List<uint> s_Expired = new List<uint>();

        public static uint CurrentTitle;

        /// <summary>
        /// The titles in the role's player info: the worn title, then a ushort count of
        /// (title id, seconds left) pairs.
        /// </summary>
        public static void SeriaLizeTitle(NetReadBuffer DataIn)
        {
            ClearData();
            if (DataIn == null)
            {
                return;
            }
            CurrentTitle = DataIn.GetUInt();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                uint titleID = DataIn.GetUInt();
                s_SurplusTimes[titleID] = DataIn.GetInt();
            }
        }

        /// <summary>
        /// Counts the timed titles down; one that reaches 0 is no longer owned.
        /// </summary>
        public static void OnUpdate(float deltaTime)
        {
            s_Expired.Clear();
            foreach (uint titleID in new List<uint>(s_SurplusTimes.Keys))
            {
                float time = s_SurplusTimes[titleID];
                if (time > 0)
                {
                    time -= deltaTime;
                    s_SurplusTimes[titleID] = time;
                    if (time <= 0)
                    {
                        s_Expired.Add(titleID);
                    }
                }
            }
            for (int i = 0; i < s_Expired.Count; i++)
            {
                s_SurplusTimes.Remove(s_Expired[i]);
            }
        }

        public static float GetSurplusTime(uint titleID)
        {
            float time;
            return s_SurplusTimes.TryGetValue(titleID, out time) ? time : 0f;
        }

        /// <summary>
        /// 0 when the title is owned, else 1, as its callers read it (the title rows, the wedding
        /// dress's exchange).
        /// </summary>
        public static int FindTitleResult(uint titleID)
        {
            return s_SurplusTimes.ContainsKey(titleID) ? 0 : 1;
        }

        public static bool IsSelected(uint titleID)
        {
            return CurrentTitle == titleID;
        }

        public static List<CTitleInfo> TitleInfoList(uint tabID)
        {
            return StaticData.TitleDataMgr.GetTitleInfoListByTabID(tabID);
        }

        public static void ClearData()
        {
            CurrentTitle = 0;
            s_SurplusTimes.Clear();
        }
    }
}
