using System.Collections.Generic;

namespace PrideLor.Client.Data.Scene
{
    /// <summary>
    /// The scene table.
    /// </summary>
    public class CSceneInfoManager : StaticDataMgrBase
    {
        private Dictionary<byte, CSceneInfo> m_Scenes = new Dictionary<byte, CSceneInfo>();

        /// <summary>
        /// The scene of an id; null for an id the table does not have.
        /// </summary>
        public CSceneInfo GetSceneByID(byte sceneID)
        {
            CSceneInfo info = null;
            m_Scenes.TryGetValue(sceneID, out info);
            return info;
        }

        /// <summary>
        /// Every scene of the table (the room's scene choice lists them).
        /// </summary>
        public List<CSceneInfo> GetAllScenes()
        {
            return new List<CSceneInfo>(m_Scenes.Values);
        }
    }
}
