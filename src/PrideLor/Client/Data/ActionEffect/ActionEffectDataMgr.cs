using System.Collections.Generic;

namespace PrideLor.Client.Data.ActionEffect
{
    /// <summary>
    /// Action effect table.
    /// </summary>
    public class ActionEffectDataMgr : StaticDataMgrBase
    {
        private Dictionary<uint, ActionEffectInfo> m_ActionEffectDic = new Dictionary<uint, ActionEffectInfo>();

        /// <summary>
        /// Null for an id the table does not have.
        /// </summary>
        public ActionEffectInfo GetAcitonEffectInfoByID(uint id)
        {
            ActionEffectInfo info = null;
            m_ActionEffectDic.TryGetValue(id, out info);
            return info;
        }
    }
}
