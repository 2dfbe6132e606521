/*
 * Lists the bag items that can serve as seals for an effect on one cloth position, given the
 * effect id currently applied there. GetSealList merges the expandable and storage columns and
 * keeps seal-expandable items. It takes one entry per item type whose seal info yields a nonzero
 * effect id for the position. When the current effect shares the seal's suit, only higher-level
 * seals are kept. Results are ordered by level ascending and mapped back to bag items. Cloth lists
 * are empty and CheckItem accepts every item.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Data.Cloth;

public class ClothEfffectReplaceSealSeed : IClothEffectSeed
{
    private PlayerItem m_PlayerItem;
    /// <summary>
    /// The constructor overwrites this default; its value is exposed through ClothType and selects
    /// the effect id read from each seal info.
    /// </summary>
    private ItemCloth_Type m_ClothType = ItemCloth_Type.ItemCloth_Type_Begin;
    /// <summary>
    /// Effect id currently on the cloth; its static info drives the suit and level filter in
    /// GetSealList.
    /// </summary>
    private uint m_PreEffectId;

    public ClothEfffectReplaceSealSeed(PlayerItem item, ItemCloth_Type clothType, uint effectId)
    {
        m_PlayerItem = item;
        m_ClothType = clothType;
        m_PreEffectId = effectId;
    }

    public ItemCloth_Type ClothType
    {
        get
        {
            return m_ClothType;
        }
    }

    public List<CItemBase> GetClothListByType(ItemCloth_Type type)
    {
        List<CItemBase> list = new List<CItemBase>();

        return list;
    }

    public List<CItemBase> GetClothList()
    {
        List<CItemBase> clothList = new List<CItemBase>();

        return clothList;
    }

    public List<CItemBase> GetSealList()
    {
        List<CItemBase> itemList = new List<CItemBase>();

        ClothEffectStaticDataMgr clothEffectMgr = EffectInfoMgr.m_ClothEffectStaticDataMgr;
        // Null when the id has no static info, in which case every qualifying seal is kept without
        // a level check.
        ClothEffectInfo oldInfo = clothEffectMgr.GetClothEffectInfoByEffectId(m_PreEffectId);
        List<ClothEffectSealInfo> effectInfoList = new List<ClothEffectSealInfo>();

        if (m_PlayerItem != null)
        {
            List<CItemBase> sealList = new List<CItemBase>();

            // Either column may be null; only non-null columns are merged.
            List<CItemBase> expandableItemList = m_PlayerItem.GetItemList(PrideLor.Client.Common.Item_Column.ItemBagColumn_Expandable);
            List<CItemBase> storageItemList = m_PlayerItem.GetItemList(PrideLor.Client.Common.Item_Column.ItemBagColumn_Storage);
            if (expandableItemList != null)
            {
                sealList.AddRange(expandableItemList);
            }
            if (storageItemList != null)
            {
                sealList.AddRange(storageItemList);
            }

            // Item types already accepted, so later bag items of the same type are skipped and
            // each type appears once.
            List<uint> itemTypeList = new List<uint>();

            for (int i = 0; i < sealList.Count; ++i)
            {
                CItemBase itemBase = sealList[i];
                if (itemBase != null && itemBase.ItemInfo != null && itemBase.ItemInfo.IsEffectSealExpandable())
                {
                    uint itemType = sealList[i].ItemInfo.m_nType;
                    if (!itemTypeList.Contains(itemType))
                    {
                        ClothEffectSealInfo curInfo = clothEffectMgr.GetClothEffectSealInfo(itemType);
                        // Seals with no effect for m_ClothType (id 0) or no seal info are left
                        // out.
                        if (curInfo != null && curInfo.GetEffectId(m_ClothType) !=0)
                        {
                            itemTypeList.Add(itemType);
                            if (oldInfo != null)
                            {
                                // Within the same suit, only strictly higher levels pass: with an
                                // old level of 2, a level 3 seal is kept while levels 1 and 2 are
                                // dropped. Seals from another suit pass at any level.
                                if (oldInfo.m_SuitID == curInfo.SuitID)
                                {
                                    if (oldInfo.m_Level < curInfo.Level)
                                    {
                                        effectInfoList.Add(curInfo);
                                    }
                                }
                                else
                                {
                                    effectInfoList.Add(curInfo);
                                }
                            }
                            else
                            {
                                effectInfoList.Add(curInfo);
                            }
                        }
                    }
                }
            }
        }

        // Lowest level first: seal levels 4, 2, 3 produce items in the order 2, 3, 4.
        effectInfoList.Sort(delegate(ClothEffectSealInfo x, ClothEffectSealInfo y)
        {
            return x.Level.CompareTo(y.Level);
        });

        for (int i = 0; i < effectInfoList.Count; ++i )
        {
            // Maps each seal info back to a bag item of its type and drops entries with no item.
            // effectInfoList is empty when m_PlayerItem is null, so this call runs only when a
            // container exists.
            CItemBase itemBase = m_PlayerItem.GetItemByType(effectInfoList[i].ItemType);

            if (itemBase != null)
            {
                itemList.Add(itemBase);
            }
        }
        return itemList;
    }

    /// <summary>
    /// Accepts any item, including null.
    /// </summary>
    public bool CheckItem(CItemBase itemBase)
    {
        return true;
    }

}
