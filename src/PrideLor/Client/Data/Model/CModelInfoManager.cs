using System.Collections.Generic;

namespace PrideLor.Client.Data.Model
{
    /// <summary>
    /// The dance modes by id.
    /// </summary>
    public class CModelInfoManager : StaticDataMgrBase
    {
        private Dictionary<byte, CModelInfo> m_ModelInfoDic = new Dictionary<byte, CModelInfo>();

        /// <summary>
        /// Null for an unknown id.
        /// </summary>
        public CModelInfo GetModelByID(byte modelID)
        {
            CModelInfo info = null;
            m_ModelInfoDic.TryGetValue(modelID, out info);
            return info;
        }
    }
}
