using System.Collections.Generic;

namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// The wedding rings by ring item id, and the action effect of each ring.
    /// </summary>
    public class WeddingRingDataMgr : StaticDataMgrBase
    {
        private Dictionary<uint, WeddingSpecialRingBase> m_SpecialRingInfoDic = new Dictionary<uint, WeddingSpecialRingBase>();
        private Dictionary<uint, WeddingCommonRingBase> m_CommonRingInfoDic = new Dictionary<uint, WeddingCommonRingBase>();
        private Dictionary<uint, WeddingActionEffectInfo> m_ActEffInfoDic = new Dictionary<uint, WeddingActionEffectInfo>();

        public Dictionary<uint, WeddingSpecialRingBase> SpecialRingInfoDic
        {
            get { return m_SpecialRingInfoDic; }
        }

        public Dictionary<uint, WeddingCommonRingBase> CommonRingInfoDic
        {
            get { return m_CommonRingInfoDic; }
        }

        /// <summary>
        /// Null for a ring with no action effect.
        /// </summary>
        public WeddingActionEffectInfo GetActEffInfoByRingId(uint ringID)
        {
            WeddingActionEffectInfo info = null;
            m_ActEffInfoDic.TryGetValue(ringID, out info);
            return info;
        }
    }
}
