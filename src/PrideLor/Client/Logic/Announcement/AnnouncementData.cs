/*
 * Holds the announcement list and its version as shared static state that AnnouncementLogic
 * overwrites. NotReadCount counts the entries whose m_hasRead is false.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Announcement
{
    /// <summary>
    /// The announcements the server sent last, with the version they belong to.
    /// </summary>
    public class AnnouncementData
    {
        public static int AnnounceVersion = 0;
        /// <summary>
        /// Replaced as a whole by each reply, so a reference held elsewhere can go stale.
        /// </summary>
        public static List<CAnnounceInfo> ListAnnounce = new List<CAnnounceInfo>();

        public static int NotReadCount
        {
            get
            {
                // Recounted on every read; an empty list gives 0.
                int count = 0;
                for (int i = 0; i < ListAnnounce.Count; i++)
                {
                    if (!ListAnnounce[i].m_hasRead)
                    {
                        count++;
                    }
                }
                return count;
            }
        }
    }
}
