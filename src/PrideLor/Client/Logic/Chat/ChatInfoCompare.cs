using System.Collections.Generic;
using PrideLor.Client.Logic.HorseRaceLamp;

namespace PrideLor.Client.Logic.Chat
{
    /// <summary>
    /// Orders the admin announcements by play mode (one other than 0 first), then priority (the
    /// smaller value first). It never reports two configs as equal, so the same config can be a
    /// key more than once; the later one goes behind.
    /// </summary>
    public class ChatInfoCompare : IComparer<HorseRaceLampConfig>
    {
        public int Compare(HorseRaceLampConfig x, HorseRaceLampConfig y)
        {
            int result = (x.m_PlayMode == 0).CompareTo(y.m_PlayMode == 0);
            if (result == 0)
            {
                result = x.m_Priority.CompareTo(y.m_Priority);
            }
            return result == 0 ? 1 : result;
        }
    }
}
