using System.Collections.Generic;

namespace PrideLor.Client.Data.VIP
{
    /// <summary>
    /// The waiting-room scenes in table order.
    /// </summary>
    public class VIPRoomDataInfoMgr : StaticDataMgrBase
    {
        private List<VIPRoomDataInfo> m_SceneList = new List<VIPRoomDataInfo>();

        /// <summary>
        /// A new list each call, so the caller may sort it.
        /// </summary>
        public List<VIPRoomDataInfo> GetAllWaitRoomSceneList()
        {
            return new List<VIPRoomDataInfo>(m_SceneList);
        }

        public VIPRoomDataInfo GetSceneInfoByID(uint sceneID)
        {
            return m_SceneList.Find(info => info.m_SceneID == (int)sceneID);
        }

        /// <summary>
        /// The scene name of the id, or defaultName for an unknown id.
        /// </summary>
        public string GetSceneNameById(int sceneID, string defaultName)
        {
            VIPRoomDataInfo info = GetSceneInfoByID((uint)sceneID);
            return info != null ? info.m_SceneName : defaultName;
        }
    }
}
