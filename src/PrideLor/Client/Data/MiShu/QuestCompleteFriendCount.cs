/*
 * A quest goal that reads one friend count from the quest data stream and reports it under its own
 * completion type; Create returns an empty instance, and Load fills in the count.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: have a number of friends, read as a ushort.
    /// </summary>
    public class QuestCompleteFriendCount : IQuestComplete
    {
        private ushort m_FriendCount;

        public static IQuestComplete Create()
        {
            return new QuestCompleteFriendCount();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_FriendCount; }
        }

        public int FriendCount
        {
            // The stored ushort is widened to int, so the value is always from 0 to 65535.
            get { return m_FriendCount; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_FriendCount = xFs.ReadUShort();
        }
    }
}
