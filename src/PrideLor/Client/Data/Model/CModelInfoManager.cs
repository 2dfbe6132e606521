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
        /// The first row of an id is kept.
        /// </summary>
        public void AddModelInfo(CModelInfo info)
        {
            if (!m_ModelInfoDic.ContainsKey(info.m_nModelID))
            {
                m_ModelInfoDic.Add(info.m_nModelID, info);
            }
        }

        /// <summary>
        /// Null for an unknown id.
        /// </summary>
        public CModelInfo GetModelByID(byte modelID)
        {
            CModelInfo info = null;
            m_ModelInfoDic.TryGetValue(modelID, out info);
            return info;
        }

        /// <summary>
        /// The modes of one band by id: basic modes below SongMode.BasicMax, super modes between
        /// BasicMax and Super_Max, or every mode.
        /// </summary>
        public List<CModelInfo> GetModeList(PrideLor.Client.Common.SongModeType type)
        {
            List<CModelInfo> list = new List<CModelInfo>();
            foreach (CModelInfo info in m_ModelInfoDic.Values)
            {
                byte id = info.m_nModelID;
                if (type == PrideLor.Client.Common.SongModeType.All
                    || (type == PrideLor.Client.Common.SongModeType.Base && id < (byte)PrideLor.Client.Common.SongMode.BasicMax)
                    || (type == PrideLor.Client.Common.SongModeType.Super && id > (byte)PrideLor.Client.Common.SongMode.BasicMax && id < (byte)PrideLor.Client.Common.SongMode.Super_Max))
                {
                    list.Add(info);
                }
            }
            list.Sort((x, y) => x.m_nModelID.CompareTo(y.m_nModelID));
            return list;
        }
    }
}
