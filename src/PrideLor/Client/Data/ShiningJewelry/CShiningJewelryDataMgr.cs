/*
 * Loads shining-action records keyed by bound item id, then builds a second map from action name
 * to effect name so that both lookups are direct dictionary reads. Load must succeed before either
 * Get method is called, because both read these dictionaries without a null check.
 */
using System.Collections.Generic;


using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Data.ShiningJewelry
{
    public class CShiningJewelryDataMgr : StaticDataMgrBase
    {
        private Dictionary<uint, CShiningActionInfo> m_ShiningActionInfoDic = null;


        private Dictionary<string, string> m_ActionEffectDic = null;
        

        public CShiningJewelryDataMgr()
        {            
        }

        /// <summary>
        /// On each successful call the id map is replaced with a fresh one and the name map is
        /// rebuilt from it; when the stream is unusable the method returns false and keeps the
        /// earlier data.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }

            m_ShiningActionInfoDic = new Dictionary<uint, CShiningActionInfo>();
            this._Load<CShiningActionInfo>(file, m_ShiningActionInfoDic);

            BuildActionEffectDic();
   

            return true;
        }

        public string GetShiningJewelryName(uint itemId)
        {
            string actionName = null;
            if (m_ShiningActionInfoDic.ContainsKey(itemId))
            {
                actionName = m_ShiningActionInfoDic[itemId].ActionName;
            }
            return actionName;
        }

        /// <summary>
        /// TryGetValue sets the out value to null when the clip name is absent, so a miss returns
        /// null rather than the empty string.
        /// </summary>
        public string GetActionEffectName(string clipName)
        {
            string effectName = string.Empty;
            m_ActionEffectDic.TryGetValue(clipName, out effectName);
            return effectName;

        }

        private void BuildActionEffectDic()
        {
            if (m_ActionEffectDic == null)
                m_ActionEffectDic = new Dictionary<string, string>();

            m_ActionEffectDic.Clear();
            
            foreach(CShiningActionInfo info in m_ShiningActionInfoDic.Values)
            {
                // Dictionary.Add throws on a repeated key, so two records with the same action
                // name make Load fail with an exception.
                m_ActionEffectDic.Add(info.ActionName, info.ActionEffect);
            }

        }



    }
}
