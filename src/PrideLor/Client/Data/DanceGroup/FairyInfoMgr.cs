using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.DanceGroup
{
    /// <summary>
    /// Fairy land table.
    /// </summary>
    public class FairyInfoMgr : StaticDataMgrBase
    {
        private Dictionary<Sex_Type, List<IRankRewardInfo>> m_RankRewardDic = new Dictionary<Sex_Type, List<IRankRewardInfo>>();

        /// <summary>
        /// The ranking's rewards for players of that sex; none when the table has none.
        /// </summary>
        public IList<IRankRewardInfo> GetRewardListBySex(Sex_Type sex)
        {
            List<IRankRewardInfo> rewards = null;
            if (!m_RankRewardDic.TryGetValue(sex, out rewards))
            {
                rewards = new List<IRankRewardInfo>();
            }
            return rewards;
        }
    }
}
