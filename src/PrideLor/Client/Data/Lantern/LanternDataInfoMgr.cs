using System.Collections.Generic;

namespace PrideLor.Client.Data.Lantern
{
    /// <summary>
    /// The lantern story NPCs by id.
    /// </summary>
    public class LanternDataInfoMgr : StaticDataMgrBase
    {
        private Dictionary<uint, LanternNpcData> m_NpcDic = new Dictionary<uint, LanternNpcData>();

        /// <summary>
        /// Null for an unknown id.
        /// </summary>
        public LanternNpcData GetLanternNpcInfoByID(uint npcID)
        {
            LanternNpcData data = null;
            m_NpcDic.TryGetValue(npcID, out data);
            return data;
        }
    }
}
