/*
 * Represents one saved outfit group: the equipped item for each cloth type, plus a score that
 * CatWalkEquipData uses to order the groups. HasCloth checks whether a given item type is in a
 * given slot.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Logic.VIP;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Logic.CatWalk
{
    public class CatWalkClothGridInfo
    {
        public CatWalkClothGridInfo()
        {
        }

        /// <summary>
        /// Returns false when the dictionary is null, the slot for clothType is missing or null, or
        /// it holds a different item type. Returns true only when that slot's item has m_nType
        /// equal to itemType.
        /// </summary>
        public bool HasCloth(ItemCloth_Type clothType, uint itemType)
        {
            bool result = false;
            if (this.m_dicCloth != null && this.m_dicCloth.ContainsKey(clothType))
            {
                CEquipItem equipItem = this.m_dicCloth[clothType];
                if (equipItem != null && equipItem.ItemInfo.m_nType == itemType)
                {
                    result = true;
                }
            }
            return result;
        }

        public Dictionary<ItemCloth_Type, CEquipItem> m_dicCloth;

        /// <summary>
        /// Higher scores sort later in CatWalkEquipData's ordered group list.
        /// </summary>
        public int nScore;
    }
}
