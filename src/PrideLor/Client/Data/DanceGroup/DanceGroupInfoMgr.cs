using System.Collections.Generic;

namespace PrideLor.Client.Data.DanceGroup
{
    /// <summary>
    /// Dance group table.
    /// </summary>
    public class DanceGroupInfoMgr : StaticDataMgrBase
    {
        private Dictionary<byte, BigMamaNpcData> m_BigMamaNpcDic = new Dictionary<byte, BigMamaNpcData>();
        private Dictionary<byte, BigMamaStoryData> m_BigMamaStoryDic = new Dictionary<byte, BigMamaStoryData>();

        /// <summary>
        /// Null for an unknown NPC.
        /// </summary>
        public BigMamaNpcData GetBigMamaNpcByID(byte npcID)
        {
            BigMamaNpcData npc = null;
            m_BigMamaNpcDic.TryGetValue(npcID, out npc);
            return npc;
        }

        /// <summary>
        /// The story told by an NPC; null if it has none.
        /// </summary>
        public BigMamaStoryData GetStoryByNpcID(byte npcID)
        {
            BigMamaStoryData story = null;
            m_BigMamaStoryDic.TryGetValue(npcID, out story);
            return story;
        }
    }
}
