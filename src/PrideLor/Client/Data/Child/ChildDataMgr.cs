using System.Collections.Generic;

namespace PrideLor.Client.Data.Child
{
    /// <summary>
    /// The child animation lists by state id.
    /// </summary>
    public class ChildDataMgr : StaticDataMgrBase
    {
        private Dictionary<uint, ChildAniList> m_StateAniListDic = new Dictionary<uint, ChildAniList>();

        public Dictionary<uint, ChildAniList> StateAniListDic
        {
            get { return m_StateAniListDic; }
        }
    }
}
