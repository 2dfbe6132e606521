/*
 * Tracks which clothing item sits in each part slot while a player tries on clothes in the bag
 * view, and keeps the bag UI and the player's model in step with that choice. PrepareFitting fills
 * the slot table from what the role currently wears. The public coroutines then change slots, mark
 * items as tried on or off through the bag control, and load or unload body parts and cloth
 * effects. RevertFitting empties the table and restores the player's real body, effects and
 * vehicle. Every coroutine drives nested enumerators by hand, yielding null once per nested step,
 * so the caller must run each one to completion for its later steps to happen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Loading;

/// <summary>
/// Needs PrepareFitting before the indexer-based methods: those read m_FittingCloths[part]
/// directly, and the indexer throws KeyNotFoundException for a part that was never added.
/// </summary>
public class ItemBagFitting
{
    // 所属的玩家
    private PlayerBase m_OwnerPlayer;

    // bag容器缓存
    private ItemBagControl m_ItemBagControl;

    // 挂载的服饰仓库
    private Dictionary<ItemCloth_Type, CEquipItem> m_FittingCloths = new Dictionary<ItemCloth_Type, CEquipItem>();
    public Dictionary<ItemCloth_Type, CEquipItem> FittingCloths
    {
        get { return m_FittingCloths; }
    }
    #region Properties
    /// <summary>
    /// Returns null when no owner is set, so callers null-check it before use.
    /// </summary>
    private PlayerItem RoleItem
    {
        get
        {
            if (null != m_OwnerPlayer)
            {
                return m_OwnerPlayer.RoleItem;
            }
            return null;
        }
    }
    #endregion
    #region Find Methods
    /// <summary>
    /// True only when an owner is set and the table holds exactly 22 entries; after RevertFitting
    /// clears the table this is false.
    /// </summary>
    public bool IsValid()
    {
        return null != m_OwnerPlayer && 22 == m_FittingCloths.Count;
    }
    #endregion

    #region Public Methods: Fitting 预换装备
    // 准备进入预换状态
    public void PrepareFitting(PlayerBase ownerPlayer, ItemBagControl itemBagControl)
    {
        // When either the owner or its RoleItem is null, nothing is recorded and the previous
        // owner and table stay as they were.
        if (null != ownerPlayer && null != ownerPlayer.RoleItem)
        {
            m_OwnerPlayer = ownerPlayer;
            m_ItemBagControl = itemBagControl;

            // 记录当前穿着的装备
            CEquipItem clothItem = null;
            // Dictionary.Add throws on a key that is already present, so a second call needs
            // RevertFitting (which clears the table) in between.
            for (ItemCloth_Type partType = ItemCloth_Type.ItemCloth_Type_Hair; partType < ItemCloth_Type.ItemCloth_Type_Max; ++partType)
            {
                clothItem = RoleItem.GetCurrentEquip(partType);
                m_FittingCloths.Add(partType, clothItem);
            }
        }
    }
    // 拿起一堆装备
    public IEnumerator RefreshCloth()
    {
        // Runs in two phases: it clears slots whose part the role no longer wears, then reverts
        // all cloth effects once at the end.
        IEnumerator itor = null;
        CEquipItem clothItem = null;

        if (RoleItem != null)
        {
            CEquipItem curItem = null;
            for (ItemCloth_Type partType = ItemCloth_Type.ItemCloth_Type_Hair; partType < ItemCloth_Type.ItemCloth_Type_Max; ++partType)
            {
                clothItem = RoleItem.GetCurrentEquip(partType);
                // Only parts with no current equip are touched; a part that is still worn keeps
                // whatever fitting item it had.
                if (clothItem == null)
                {
                    curItem = m_FittingCloths[partType];
                    m_FittingCloths[partType] = null;
                    m_ItemBagControl.ClothTryOff(curItem);

                    // Only parts accepted by InUnequipType have their body part unloaded; the slot
                    // is cleared and tried off for every part either way.
                    if (CommonFunc.InUnequipType(partType) && null != m_OwnerPlayer)
                    {
                        itor = m_OwnerPlayer.UnloadBodyPartAsync(partType, true, false);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
        }
        // Runs even when RoleItem is null, as long as an owner is set.
        if (null != m_OwnerPlayer)
        {
            itor = m_OwnerPlayer.RevertClothEffectAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    // 刷新装备栏
    public void RefreshCloth(Item_Column column, ushort index)
    {
        // Reacts only to changes in the body column; any other column, or a missing owner or
        // RoleItem, leaves the table untouched.
        if (Item_Column.ItemPlayerColumn_Body == column
            && null != m_OwnerPlayer && null != RoleItem)
        {
            CEquipItem clothItem = RoleItem.GetItemByPos(column, index) as CEquipItem;
            if (null != clothItem)
            {
                // bag中有此物品
                ItemCloth_Type clothType = (ItemCloth_Type)clothItem.GetClothPos();
                // Guards the dictionary lookups below against part values outside 0 to Max-1.
                if (IsValidPart(clothType))
                {
                    // 穿衣穿戴在预换两种情况，replace到服饰仓库
                    // 替换服饰
                    if (clothItem.IsEquiped
                        && null != m_OwnerPlayer.RoleAttr
                        && 0 == m_OwnerPlayer.RoleAttr.TransformID)
                    {
                        // Equipped item with no transform active (TransformID 0): the old fitting
                        // item is tried off before the new one takes its slot and is tried on, so
                        // the bag never shows both.
                        m_ItemBagControl.ClothTryOff(m_FittingCloths[clothType]);
                        m_FittingCloths[clothType] = clothItem;
                        m_ItemBagControl.ClothTryOn(clothItem);
                    }
                    else
                    {
                        // 脱下服饰
                        CEquipItem curClotheItem = RoleItem.GetCurrentEquip(clothType);
                        // Not equipped, or transformed: the slot is cleared only when the role
                        // wears something in this part whose m_anType matches the changed item's.
                        if (curClotheItem != null)
                        {
                            if (null != clothItem.ItemInfo && null != curClotheItem.ItemInfo)
                            {
                                if (clothItem.ItemInfo.m_anType == curClotheItem.ItemInfo.m_anType)
                                {
                                    // 清除此类型的装备
                                    m_ItemBagControl.ClothTryOff(m_FittingCloths[clothType]);
                                    m_FittingCloths[clothType] = null;
                                }
                            }
                            else
                            {
                                Debug.LogError("ItemBagFitting RefreshCloth failed.ItemInfo can not be null,PartType="+clothType);
                            }
                        }
                    }
                }
            }
            else
            {
                {
                    // bag中无此物品，或者物品已经到了equip中
                    // 从bag的cloth_capsule中移除，则value变null
                    List<CItemBase> lstItem = RoleItem.GetItemList(Item_Column.ItemPlayerColumn_ClothCapsule);
                    // The item at this position is gone. The loop looks for the first slot whose
                    // item is no longer in the cloth capsule column and puts the role's related
                    // equip for that part there instead.
                    foreach (var item in m_FittingCloths.Keys)
                    {
                        // Null slots are skipped, so only parts that currently show a fitting item
                        // can be replaced.
                        if (null != m_FittingCloths[item] && false == lstItem.Contains(m_FittingCloths[item]))
                        {
                            // 脱下衣服
                            CEquipItem relatedEquip = RoleItem.GetRelatedEquip(item);
                            if (null != relatedEquip)
                            {
                                // 穿上替换的装备
                                m_ItemBagControl.ClothTryOff(m_FittingCloths[item]);
                                m_FittingCloths[item] = relatedEquip;
                                m_ItemBagControl.ClothTryOn(relatedEquip);
                            }
                            // Stops after the first missing item whether or not a replacement was
                            // found, so one call handles at most one slot and the key enumeration
                            // never continues after a write.
                            break;
                        }
                    }
                }
            }
        }
    }
    // 是否已经穿着此衣服
    public bool IsOnCloth(CEquipItem clothItem)
    {
        // While transformed, only the transform part can count as worn; for example, a hair item
        // with TransformID 5 returns false here.
        if (0 != m_OwnerPlayer.RoleAttr.TransformID && (int)ItemCloth_Type.ItemCloth_Type_Transform != clothItem.GetClothPos())
        {
            return false;
        }
        ItemCloth_Type partType = (ItemCloth_Type)clothItem.GetClothPos();
        if (IsValidPart(partType))
        {
            // Compares item types (m_nType), not references, so a different instance of the same
            // item type still counts as worn.
            CEquipItem equipedItem = m_FittingCloths[partType];
            if (null != clothItem && null != equipedItem && clothItem.ItemInfo.m_nType == equipedItem.ItemInfo.m_nType)
            {
                return true;
            }
        }
        return false;
    }

    #endregion

    #region Private Methods

    // 穿衣：变身处理
    private IEnumerator TryOnClothHandleTransform(ItemCloth_Type partType)
    {
        IEnumerator itor = null;
        // Applies only when a transform is being fitted and the new item is for a different part.
        // The other parts, except Transform, Skin and the new part, are reloaded from the role's
        // related equip, and then the transform is unloaded.
        if (null != m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Transform]
            && ItemCloth_Type.ItemCloth_Type_Transform != partType)
        {
            ItemCloth_Type part = ItemCloth_Type.ItemCloth_Type_Begin;
            for (int ii = 0; ii < (int)ItemCloth_Type.ItemCloth_Type_Max; ++ii)
            {
                part = (ItemCloth_Type)ii;
                if (ItemCloth_Type.ItemCloth_Type_Transform != part
                    && ItemCloth_Type.ItemCloth_Type_Skin != part
                    && part != partType)
                {
                    itor = LoadClothPart(part);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }

            // 脱下变身
            itor = UnloadClothPart(ItemCloth_Type.ItemCloth_Type_Transform);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    // 穿衣：套装处理
    private IEnumerator TryOnClothHandleSuit(ItemCloth_Type partType)
    {
        IEnumerator itor = null;
        // Trying on Body while a Suit is fitted loads Leg from the role's related equip, then
        // unloads the Suit; trying on Leg does the same with Body as the other half.
        if (ItemCloth_Type.ItemCloth_Type_Body == partType
            || ItemCloth_Type.ItemCloth_Type_Leg == partType)
        {
            // 穿上上衣\下衣
            if (null != m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Suit])
            {
                // 穿上另一半
                ItemCloth_Type clothType = ItemCloth_Type.ItemCloth_Type_Body;
                if (ItemCloth_Type.ItemCloth_Type_Body == partType)
                {
                    clothType = ItemCloth_Type.ItemCloth_Type_Leg;
                }
                itor = LoadClothPart(clothType);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                // 脱下套装
                itor = UnloadClothPart(ItemCloth_Type.ItemCloth_Type_Suit);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        else if (ItemCloth_Type.ItemCloth_Type_Suit == partType)
        {
            // 脱下上衣\下衣
            itor = UnloadClothPart(ItemCloth_Type.ItemCloth_Type_Body);
            // A suit replaces both halves, so Body and Leg are cleared one after the other.
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = UnloadClothPart(ItemCloth_Type.ItemCloth_Type_Leg);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else if (ItemCloth_Type.ItemCloth_Type_Transform == partType)
        {
            // A transform clears every slot except Transform and Skin.
            ItemCloth_Type part = ItemCloth_Type.ItemCloth_Type_Begin;
            for (int ii = 0; ii < (int)ItemCloth_Type.ItemCloth_Type_Max; ++ii)
            {
                part = (ItemCloth_Type)ii;
                if (ItemCloth_Type.ItemCloth_Type_Transform != part
                    && ItemCloth_Type.ItemCloth_Type_Skin != part)
                {
                    itor = UnloadClothPart(part);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills the slot from the role's related equip (possibly null), tries it on in the bag, and
    /// loads its effect only when that equip and its ItemInfo exist.
    /// </summary>
    private IEnumerator LoadClothPart(ItemCloth_Type partType)
    {
        if (RoleItem != null)
        {
            m_FittingCloths[partType] = RoleItem.GetRelatedEquip(partType);
            m_ItemBagControl.ClothTryOn(m_FittingCloths[partType]);
            // 加载装备特效
            CEquipItem equipItem = RoleItem.GetRelatedEquip(partType);
            if (null != equipItem && null != equipItem.ItemInfo)
            {
                IEnumerator itor = m_OwnerPlayer.LoadClothEffect(equipItem.m_EffectId, (ItemCloth_Type)equipItem.GetClothPos(), equipItem.ItemInfo.m_ClothColor);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// The slot is cleared through OffCloth before the part's effect is unloaded.
    /// </summary>
    private IEnumerator UnloadClothPart(ItemCloth_Type partType)
    {
        // 脱下身体部件
        OffCloth(partType);

        // 脱下身体部件特效
        IEnumerator itor = m_OwnerPlayer.UnloadClothEffect(partType);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    // 穿上衣服
    private void OnCloth(ItemCloth_Type partType)
    {
        // Changes only the slot and the bag mark; no model or effect is loaded here, which the
        // callers do afterwards.
        if (IsValidPart(partType) && null != RoleItem)
        {
            m_FittingCloths[partType] = RoleItem.GetRelatedEquip(partType);
            m_ItemBagControl.ClothTryOn(m_FittingCloths[partType]);
        }
    }
    // 脱下衣服
    private void OffCloth(ItemCloth_Type partType)
    {
        // Like OnCloth, this only touches the slot and the bag; the previous item is tried off
        // even when it is null.
        if (IsValidPart(partType))
        {
            CEquipItem clothItem = m_FittingCloths[partType];
            m_FittingCloths[partType] = null;
            m_ItemBagControl.ClothTryOff(clothItem);
        }
    }
    #endregion
    #region Public Methods: TryOn / TryOff 穿脱衣服
    // 穿上衣服（在预换状态）
    public IEnumerator TryOnCloth(CEquipItem clothItem)
    {
        // Does nothing if an item of the same type already shows in that slot, or if the owner or
        // its RoleItem is missing.
        if (!IsOnCloth(clothItem) && null != m_OwnerPlayer && null != m_OwnerPlayer.RoleItem)
        {
            // 穿新衣服
            IEnumerator itor = null;
            ItemCloth_Type partType = (ItemCloth_Type)clothItem.GetClothPos();
            CEquipItem equipItem = m_FittingCloths[partType];
            // The slot is swapped first, so the transform and suit handling further down already
            // see the new item in place.
            m_FittingCloths[partType] = clothItem;
            m_ItemBagControl.ClothTryOff(equipItem);
            m_ItemBagControl.ClothTryOn(m_FittingCloths[partType]);

            // 不是互斥或者换掉另一个互斥的部件----varClothSocks,TattooLeg互斥，varSockets需要排除
            ItemCloth_Type tmpMutexType = ItemCloth_Type.ItemCloth_Type_Begin;
            // Socks and TattooLeg exclude each other; Begin marks that there is no such pair.
            // Trying on socks while a leg tattoo is fitted runs TryOffCloth on the tattoo first.
            if (ItemCloth_Type.ItemCloth_Type_Socks == partType)
            {
                // 袜子
                tmpMutexType = ItemCloth_Type.ItemCloth_Type_TattooLeg;
            }
            else if (ItemCloth_Type.ItemCloth_Type_TattooLeg == partType)
            {
                // 美腿纹身
                tmpMutexType = ItemCloth_Type.ItemCloth_Type_Socks;
            }
            if (ItemCloth_Type.ItemCloth_Type_Begin != tmpMutexType)
            {
                CEquipItem tmpMutexItem = m_FittingCloths[tmpMutexType];
                if (null != tmpMutexItem)
                {
                    itor = TryOffCloth(tmpMutexItem);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }

            // 穿光环
            if (null != clothItem.m_ItemInfo && ItemCloth_Type.ItemCloth_Type_Wrist == partType)
            {
                // 光环的影响类型是wrist
                uint oldItemID = 0;
                // oldItemID stays 0 when the slot was empty, so the effect call gets only the new
                // wrist type to load.
                if (null != equipItem)
                {
                    oldItemID = equipItem.m_ItemInfo.m_nType;
                }
                itor = m_OwnerPlayer.LoadEffectPartByType(clothItem.m_ItemInfo.m_nType, oldItemID);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }

            // 脱下衣服特效
            itor = m_OwnerPlayer.UnloadClothEffect(partType);
            // Drops the old item's effect for this part before the new body part and effect are
            // loaded below.
            while (itor.MoveNext())
            {
                yield return null;
            }

            // 穿上变身
            itor = TryOnClothHandleTransform(partType);
            // Transform handling runs before suit handling, and both finish before the new body
            // part is loaded.
            while (itor.MoveNext())
            {
                yield return null;
            }

            // 穿上套装
            itor = TryOnClothHandleSuit(partType);
            while (itor.MoveNext())
            {
                yield return null;
            }

            // 穿上装备
            itor = m_OwnerPlayer.LoadBodyPartAsync(clothItem.ItemInfo.m_nType, partType, clothItem.m_ItemInfo.m_strAtlas + ".clh", clothItem.m_ItemInfo.ExcludeItems, false);
            // The atlas name gets a ".clh" suffix to form the body part resource passed to the
            // loader.
            while (itor.MoveNext())
            {
                yield return null;
            }

            // 穿上衣服特效
            itor = m_OwnerPlayer.LoadClothEffect(clothItem.m_EffectId, partType, clothItem.ItemInfo.m_ClothColor);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    // 脱下衣服（在预换状态）
    public IEnumerator TryOffCloth(CEquipItem clothItem)
    {
        ItemCloth_Type partType = (ItemCloth_Type)clothItem.GetClothPos();
        // Parts outside InUnequipType, or items not currently shown, are not unloaded; RefreshGrid
        // is called for them instead.
        if (CommonFunc.InUnequipType(partType) && IsOnCloth(clothItem))
        {
            if (null != m_OwnerPlayer)
            {
                // Taking off a suit first refills Body and Leg from the role's related equip, so
                // those halves show again.
                if (partType == ItemCloth_Type.ItemCloth_Type_Suit)
                {
                    OnCloth(ItemCloth_Type.ItemCloth_Type_Body);
                    OnCloth(ItemCloth_Type.ItemCloth_Type_Leg);
                }

                // 脱下衣服
                IEnumerator itor = m_OwnerPlayer.UnloadBodyPartAsync(partType, true, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                // 脱下衣服特效
                itor = UnloadClothPart(partType);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                // 穿上替换的装备的特效
                CEquipItem newEquip = RoleItem.GetRelatedEquip(partType);
                // Loads the effect of whatever the role actually has equipped in this part, so the
                // real outfit's effect returns.
                if (null != newEquip)
                {
                    itor = m_OwnerPlayer.LoadClothEffect(newEquip.m_EffectId, partType, newEquip.ItemInfo.m_ClothColor);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }

                // 脱下光环
                if (null != clothItem.m_ItemInfo && ItemCloth_Type.ItemCloth_Type_Wrist == partType)
                {
                    // 光环的影响类型是wrist
                    uint newEquitId = 0;
                    // The new wrist id is 0 when there is no replacement or it has the same type
                    // as the removed item, so only the removal is applied.
                    if (null != newEquip && newEquip.m_ItemInfo.m_nType != clothItem.ItemInfo.m_nType)
                    {
                        newEquitId = newEquip.ItemInfo.m_nType;
                    }
                    itor = m_OwnerPlayer.LoadEffectPartByType(newEquitId, clothItem.ItemInfo.m_nType);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }
        else
        {
            // Lets the bag redraw this item's grid cell even though no slot changed.
            m_ItemBagControl.RefreshGrid(clothItem);
        }
    }

    // 强制脱下衣服
    public IEnumerator ForceTryOffCloth(CEquipItem clothItem)
    {
        // Unlike TryOffCloth, this skips the InUnequipType check, does not refresh the grid when
        // nothing is removed, and has no wrist handling.
        ItemCloth_Type partType = (ItemCloth_Type)clothItem.GetClothPos();

        // 不是互斥或者换掉另一个互斥的部件
        if (IsOnCloth(clothItem) && null != m_OwnerPlayer && null != m_OwnerPlayer.RoleItem)
        {
            // Suit removal refills Body and Leg; transform removal refills every slot except
            // Transform and Skin from the related equip.
            if (partType == ItemCloth_Type.ItemCloth_Type_Suit)
            {
                OnCloth(ItemCloth_Type.ItemCloth_Type_Body);
                OnCloth(ItemCloth_Type.ItemCloth_Type_Leg);
            }
            else if (partType == ItemCloth_Type.ItemCloth_Type_Transform)
            {
                // 变身互斥脱下所有衣服
                for (int ii = 0; ii < (int)ItemCloth_Type.ItemCloth_Type_Max; ++ii)
                {
                    ItemCloth_Type part = (ItemCloth_Type)ii;
                    if (ItemCloth_Type.ItemCloth_Type_Transform != part
                        && ItemCloth_Type.ItemCloth_Type_Skin != part)
                    {
                        OnCloth(part);
                    }
                }
            }

            // 脱下衣服
            IEnumerator itor = m_OwnerPlayer.UnloadBodyPartAsync(partType, false, false);
            // Passes false as the first flag where TryOffCloth passes true; the rest of the unload
            // sequence is the same.
            while (itor.MoveNext())
            {
                yield return null;
            }

            // 脱下衣服特效
            itor = UnloadClothPart(partType);
            while (itor.MoveNext())
            {
                yield return null;
            }

            // 穿上替换的装备的特效
            CEquipItem newEquip = m_OwnerPlayer.RoleItem.GetRelatedEquip(partType);
            if (null != newEquip)
            {
                itor = m_OwnerPlayer.LoadClothEffect(newEquip.m_EffectId, partType, newEquip.ItemInfo.m_ClothColor);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }
    #endregion

    #region Public Methods: Revert
    // 退出预换装状态
    public IEnumerator RevertFitting(bool bShowLoading)
    {
        // ShowLoading(false) at the end only runs once this enumerator is driven to its last step.
        if (bShowLoading)
        {
            LoadingMgr.ShowLoading(true);
        }
        // Cleared before any restore step, so IsValid turns false at once and PrepareFitting can
        // fill the table again later.
        m_FittingCloths.Clear();

        // Restores in order body, cloth effects, body effects, then vehicle, each finishing before
        // the next begins.
        if (null != m_OwnerPlayer)
        {
            // 恢复身体
            IEnumerator itor = m_OwnerPlayer.RevertBodyAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            // 恢复衣服特效
            itor = m_OwnerPlayer.RevertClothEffectAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }

            // 恢复身体特效
            itor = m_OwnerPlayer.RevertEffectAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            // 恢复载具
            itor = m_OwnerPlayer.RevertVehicleAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        if (bShowLoading)
        {
            LoadingMgr.ShowLoading(false);
        }
    }
    #endregion
    #region Others Methods
    private bool IsValidPart(ItemCloth_Type clothType)
    {
        // Accepts 0 to Max-1; a value of -1 or Max, for example, returns false.
        return (int)clothType > -1
                && (int)clothType < (int)ItemCloth_Type.ItemCloth_Type_Max;
    }
    #endregion
}
