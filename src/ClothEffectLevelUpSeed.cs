/*
 * Collects cloth items from the player's cloth capsule bag column that pass CheckItem and returns
 * them by cloth position, ordered by effect level from highest to lowest. An item is eligible when
 * it is an equipment item with a nonzero effect id, sits in one of five accepted positions and has
 * level-up data in the static cloth effect manager. Seal lists are empty here, and a null
 * PlayerItem yields empty cloth lists.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Data.Cloth;
using System;

public class ClothEffectLevelUpSeed : IClothEffectSeed
{
    /// <summary>
    /// Item container read on each call; it may be null, and GetClothList then returns an empty
    /// list.
    /// </summary>
    private PlayerItem m_PlayerItem;

    public ClothEffectLevelUpSeed(PlayerItem item)
    {
        m_PlayerItem = item;
    }

    /// <summary>
    /// Rebuilds the full eligible list on every call, then keeps only the items whose cloth
    /// position byte equals the requested type.
    /// </summary>
    public List<CItemBase> GetClothListByType(ItemCloth_Type type)
    {
        List<CItemBase> list = new List<CItemBase>();

        List<CItemBase> clothList = GetClothList();

        for (int i = 0; i < clothList.Count; ++i)
        {
            if (clothList[i].ItemInfo.GetClothPos() == (byte)type)
            {
                list.Add(clothList[i]);
            }
        }

        // Comparing r against l sorts in descending order, so levels 3, 1, 5 become 5, 3, 1. Items
        // without effect info count as level 0 and sink to the end.
        list.Sort((l, r) =>
        {
            return GetEquipEffectLevel(r).CompareTo(GetEquipEffectLevel(l));
        });

        return list;
    }

    /// <summary>
    /// Looks up the item's effect id in the static cloth effect data. A non-CEquipItem, or an id
    /// with no info, gives level 0.
    /// </summary>
    private ushort GetEquipEffectLevel(CItemBase itemBase)
    {
        ushort level = 0;

        CEquipItem equip = itemBase as CEquipItem;

        if (equip != null)
        {
            ClothEffectStaticDataMgr clothEffectMgr = EffectInfoMgr.m_ClothEffectStaticDataMgr;

            ClothEffectInfo info = clothEffectMgr.GetClothEffectInfoByEffectId(equip.m_EffectId);

            if (info != null)
            {
                level = info.m_Level;
            }
        }

        return level;
    }

    public List<CItemBase> GetClothList()
    {
        List<CItemBase> clothList = new List<CItemBase>();

        if (m_PlayerItem != null)
        {
            List<CItemBase> itemList = m_PlayerItem.GetItemList(PrideLor.Client.Common.Item_Column.ItemBagColumn_ClothCapsule);

            for (int i = 0; i < itemList.Count; ++i)
            {
                if (CheckItem(itemList[i]))
                {
                    clothList.Add(itemList[i]);
                }
            }
        }

        return clothList;
    }

    /// <summary>
    /// The level-up flow offers no seals, so this returns a new empty list.
    /// </summary>
    public List<CItemBase> GetSealList()
    {
        List<CItemBase> clothList = new List<CItemBase>();

        return clothList;
    }

    public bool CheckItem(CItemBase itemBase)
    {
        bool bRet = false;

        ClothEffectStaticDataMgr clothMgr = EffectInfoMgr.m_ClothEffectStaticDataMgr;

        CEquipItem equip = itemBase as CEquipItem;
        // The null check short-circuits before any member access. An effect id of 0, a rejected
        // position or missing level-up info excludes the item.
        if (equip != null && equip.m_EffectId != 0 && CanEquipClothEffectType((ItemCloth_Type)equip.GetClothPos())
           && clothMgr.GetLevelUpInfo(equip.m_EffectId) != null)
        {
            bRet = true;
        }

        return bRet;
    }

    /// <summary>
    /// Begin, Body, Leg, Feet and Suit pass; every other position returns false.
    /// </summary>
    private bool CanEquipClothEffectType(ItemCloth_Type clothType)
    {
        switch (clothType)
        {
            case ItemCloth_Type.ItemCloth_Type_Begin:
            case ItemCloth_Type.ItemCloth_Type_Body:
            case ItemCloth_Type.ItemCloth_Type_Leg:
            case ItemCloth_Type.ItemCloth_Type_Feet:
            case ItemCloth_Type.ItemCloth_Type_Suit:
                return true;
        }

        return false;
    }

}
