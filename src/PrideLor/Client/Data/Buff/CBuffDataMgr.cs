using System.Collections.Generic;

namespace PrideLor.Client.Data.Buff
{
    /// <summary>
    /// The buff tabs in table order, the buffs by type and the buff sources by type.
    /// </summary>
    public class CBuffDataMgr : StaticDataMgrBase
    {
        private List<CBuffTab> m_BuffTabList = new List<CBuffTab>();
        private Dictionary<ushort, CBuffInfo> m_BuffInfoDic = new Dictionary<ushort, CBuffInfo>();
        private Dictionary<byte, CBuffSrcInfo> m_BuffSrcInfoDic = new Dictionary<byte, CBuffSrcInfo>();

        public void AddBuffInfo(CBuffInfo info)
        {
            m_BuffInfoDic[info.BuffType] = info;
        }

        public void AddBuffSrcInfo(CBuffSrcInfo info)
        {
            m_BuffSrcInfoDic[info.BuffSrcType] = info;
        }

        public List<CBuffTab> GetBuffTabList()
        {
            return m_BuffTabList;
        }

        /// <summary>
        /// Null for a buff the table lacks.
        /// </summary>
        public CBuffInfo GetBuffInfoByID(ushort buffType)
        {
            CBuffInfo info = null;
            m_BuffInfoDic.TryGetValue(buffType, out info);
            return info;
        }

        /// <summary>
        /// Null for a source the table lacks.
        /// </summary>
        public CBuffSrcInfo GetBuffSrcInfo(byte buffSrcType)
        {
            CBuffSrcInfo info = null;
            m_BuffSrcInfoDic.TryGetValue(buffSrcType, out info);
            return info;
        }
    }
}
