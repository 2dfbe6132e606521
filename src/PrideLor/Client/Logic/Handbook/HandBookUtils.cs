using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Mall;

namespace PrideLor.Client.Logic.Handbook
{
    /// <summary>
    /// Look-ups over the handbook's clothes for its search.
    /// </summary>
    public class HandBookUtils
    {
        /// <summary>
        /// Whether a cloth of the handbook has the cloth attribute and shows under the goods type.
        /// </summary>
        public static bool IsHasClothAttrID(GoodsType goodsType, byte nAttr)
        {
            List<CHandbookInfo> infos = StaticData.HandbookInfoMgr.GetAllHandbookInfo();
            for (int i = 0; i < infos.Count; i++)
            {
                CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(infos[i].mItemType);
                if (itemInfo != null && itemInfo.m_ClothAttr != null && itemInfo.m_ClothAttr.m_nAttrID == nAttr
                    && GoodsCategory.GetTypesByItemInfo(itemInfo).Contains(goodsType))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
