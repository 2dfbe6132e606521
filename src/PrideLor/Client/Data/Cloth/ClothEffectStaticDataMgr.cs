using System.Collections.Generic;

namespace PrideLor.Client.Data.Cloth
{
    /// <summary>
    /// The cloth effect tables: effects by id, seals by item type and the level of each gem
    /// stone.
    /// </summary>
    public class ClothEffectStaticDataMgr
    {
        private Dictionary<uint, ClothEffectInfo> m_EffectDic = new Dictionary<uint, ClothEffectInfo>();
        private Dictionary<uint, ClothEffectSealInfo> m_SealDic = new Dictionary<uint, ClothEffectSealInfo>();
        private Dictionary<uint, ushort> m_StoneLevelDic = new Dictionary<uint, ushort>();

        public void AddEffectInfo(ClothEffectInfo info)
        {
            m_EffectDic[info.m_EffectID] = info;
        }

        public void AddSealInfo(ClothEffectSealInfo info)
        {
            m_SealDic[info.ItemType] = info;
        }

        public ClothEffectInfo GetClothEffectInfoByEffectId(uint effectID)
        {
            ClothEffectInfo info = null;
            m_EffectDic.TryGetValue(effectID, out info);
            return info;
        }

        public ClothEffectSealInfo GetClothEffectSealInfo(uint itemType)
        {
            ClothEffectSealInfo info = null;
            m_SealDic.TryGetValue(itemType, out info);
            return info;
        }

        /// <summary>
        /// The effect this one levels up to; null at the top level or for an unknown effect.
        /// </summary>
        public ClothEffectInfo GetLevelUpInfo(uint effectID)
        {
            ClothEffectInfo info = GetClothEffectInfoByEffectId(effectID);
            return info != null && info.m_NextEffectID != 0 ? GetClothEffectInfoByEffectId(info.m_NextEffectID) : null;
        }

        public bool CheckHasEffectStone(uint stoneID)
        {
            return m_StoneLevelDic.ContainsKey(stoneID);
        }

        /// <summary>
        /// 0 for an unknown stone.
        /// </summary>
        public ushort GetStoneEffectLevelByStoneID(uint stoneID)
        {
            ushort level = 0;
            m_StoneLevelDic.TryGetValue(stoneID, out level);
            return level;
        }
    }
}
