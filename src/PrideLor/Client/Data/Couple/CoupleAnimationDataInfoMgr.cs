using System.Collections.Generic;

namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// Couple animation table: each entry is one paired action, the boy's clip and the girl's.
    /// </summary>
    public class CoupleAnimationDataInfoMgr : StaticDataMgrBase
    {
        private List<CoupleAnimationInfo> m_CoupleAnimationList = new List<CoupleAnimationInfo>();

        public List<CoupleAnimationInfo> CoupleAnimationList
        {
            get { return m_CoupleAnimationList; }
        }
    }
}
