using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

namespace PrideLor.Client.Data.Item
{
    /// <summary>
    /// The item table by item type, with the per-item side tables: skin colours, cloth
    /// attributes, move animations and the gem level scores.
    /// </summary>
    public class CItemInfoManager : StaticDataMgrBase
    {
        private Dictionary<uint, CItemInfo> m_ItemInfoDic = new Dictionary<uint, CItemInfo>();
        private Dictionary<uint, CSkinInfo> m_SkinInfoDic = new Dictionary<uint, CSkinInfo>();
        private Dictionary<uint, CItemAniInfo> m_ItemAniInfoDic = new Dictionary<uint, CItemAniInfo>();
        private Dictionary<ushort, uint> m_EffectLevelScoreDic = new Dictionary<ushort, uint>();

        /// <summary>
        /// Puts the row in the table, in place of a row of the same type; a cloth of the handbook
        /// takes its base attribute from there.
        /// </summary>
        public void AddItemInfo(CItemInfo info)
        {
            m_ItemInfoDic[info.m_nType] = info;
            Handbook.CHandbookInfo handbook = StaticData.HandbookInfoMgr.GetHandBookInfo(info.m_nType);
            info.m_ClothAttr = handbook != null ? handbook.mClothAttr : info.m_ClothAttr;
        }

        /// <summary>
        /// Null for an unknown item type.
        /// </summary>
        public CItemInfo GetByID(uint itemType)
        {
            CItemInfo info = null;
            m_ItemInfoDic.TryGetValue(itemType, out info);
            return info;
        }

        /// <summary>
        /// The item that stands for a numerical reward (money, coins, experience ...): the
        /// numerical item whose second type level is that kind, or null.
        /// </summary>
        public CItemInfo GetByNumType(ItemNumerical_Type numType)
        {
            foreach (CItemInfo info in m_ItemInfoDic.Values)
            {
                if (info.IsNumerical() && info.m_anType[1] == (byte)numType)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// 0 for an unknown item type.
        /// </summary>
        public uint GetFashionValueById(uint itemType)
        {
            CItemInfo info = GetByID(itemType);
            return info != null ? info.m_Fashion : 0;
        }

        /// <summary>
        /// Empty for an unknown item type.
        /// </summary>
        public string GetItemName(uint itemType)
        {
            CItemInfo info = GetByID(itemType);
            return info != null ? info.m_strName : string.Empty;
        }

        /// <summary>
        /// The name followed by the count with its unit, or by the "forever" text for a cloth
        /// that never expires (matune -1).
        /// </summary>
        public string GetItemNameAndCount(uint itemType, ushort count, int matune)
        {
            CItemInfo info = GetByID(itemType);
            string name = info != null ? info.m_strName : string.Empty;
            if (info != null && info.IsEquip() && matune == -1)
            {
                return name + SystemTips.GetTipsContent("ItemBag_Forever");
            }
            return name + count + SystemTips.GetTipsContent("ItemBag_Unit");
        }

        public string[] GetItemsNameList<T>(List<T> items) where T : IItemBriefInfo
        {
            List<string> names = new List<string>();
            if (items != null)
            {
                for (int i = 0; i < items.Count; ++i)
                {
                    names.Add(GetItemName(items[i].ItemId));
                }
            }
            return names.ToArray();
        }

        public CSkinInfo GetSkinInfoByID(uint itemType)
        {
            CSkinInfo info = null;
            m_SkinInfoDic.TryGetValue(itemType, out info);
            return info;
        }

        /// <summary>
        /// The cloth's base attribute; null for an unknown item or one with none.
        /// </summary>
        public ClothAttributeInfo GetClothAttrById(uint itemType)
        {
            CItemInfo info = GetByID(itemType);
            return info != null ? info.m_ClothAttr : null;
        }

        /// <summary>
        /// The percentage a gem of that level scales a cloth attribute by; 0 for an unknown level.
        /// </summary>
        public uint GetEffectLevelScore(ushort stoneLevel)
        {
            uint score = 0;
            m_EffectLevelScoreDic.TryGetValue(stoneLevel, out score);
            return score;
        }

        public CItemAniInfo GetItemAniInfoByID(uint itemType)
        {
            CItemAniInfo info = null;
            m_ItemAniInfoDic.TryGetValue(itemType, out info);
            return info;
        }
    }
}
