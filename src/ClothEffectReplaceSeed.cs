/*
 * Collects cloth items from the player's cloth capsule bag column that pass CheckItem, ordered by
 * cloth position, and returns them by position ordered by effect level from lowest to highest.
 * Eligibility requires IsCloth, one of five accepted positions, m_nMatune equal to -1 and item
 * info not marked m_bIsOldEffectCloth. The effect id is not checked. Seal lists are empty, and a
 * null PlayerItem yields empty cloth lists.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Data.Cloth;

public class ClothEffectReplaceSeed : IClothEffectSeed
{
    /// <summary>
    /// Item container read on each call; when it is null, the cloth lists come back empty.
    /// </summary>
    private PlayerItem m_PlayerItem;

    public ClothEffectReplaceSeed(PlayerItem item)
    {
        m_PlayerItem = item;
    }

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

        // Sorts in ascending order, so levels 3, 1, 5 become 1, 3, 5, and items without effect
        // info (level 0) come first. The position ordering from GetClothList has no effect here
        // because every kept item shares one position.
        list.Sort((l, r) =>
        {
            return GetEquipEffectLevel(l).CompareTo(GetEquipEffectLevel(r));
        });

        return list;
    }

    /// <summary>
    /// Gives 0 for non-equipment items and for effect ids without static info.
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

        // Sorts by the cloth position byte in ascending order so that items of the same position
        // sit together.
        clothList.Sort(delegate(CItemBase x, CItemBase y)
        {
            return x.ItemInfo.GetClothPos().CompareTo(y.ItemInfo.GetClothPos());
        });

        return clothList;
    }

    public List<CItemBase> GetSealList()
    {
        List<CItemBase> clothList = new List<CItemBase>();

        return clothList;
    }

    public bool CheckItem(CItemBase itemBase)
    {
        bool bRet = false;

        CEquipItem equip = itemBase as CEquipItem;
        // Every condition must hold, and the null check short-circuits first. An item whose effect
        // id is 0 can still pass.
        if (equip != null && equip.IsCloth() && CanEquipClothEffectType((ItemCloth_Type)equip.GetClothPos()) 
            && equip.m_nMatune == -1
            && !equip.ItemInfo.m_bIsOldEffectCloth)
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
