/*
 * Tracks a mall try-on for one player at a time and keeps the player model in step with it.
 * BeginFitting gives every cloth part the worn item type and resets the badge slot. The TryOn and
 * TryOff coroutines change one entry and then load or unload that part of the model, and Revert
 * rebuilds the whole state from the worn set. GetCurFittingList compares this state with what is
 * worn, and GetNeedBuyList trims that result down to items the player does not own. The coroutines
 * step inner enumerators by hand and yield null per step, so each inner step takes one frame.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network.Item;

/// <summary>
/// Trying goods on a player in the mall and the item pickers: each cloth part holds the item type
/// it shows (0: none), taken from what the player wears when the fitting begins; badges, rings and
/// vehicles share one badge slot.
/// </summary>
public class MallFitting
{
    /// <summary>
    /// There is only one slot, so a badge, ring or vehicle that is tried on replaces whatever the
    /// slot held, because GetIdleBadgePos falls back to slot 0.
    /// </summary>
    private const int BADGE_POS_COUNT = 1;

    private PlayerBase m_CurrentPlayer;
    /// <summary>
    /// Keyed by cloth part. A value of 0 means nothing shows on that part, and a value equal to the
    /// worn type means the part is unchanged.
    /// </summary>
    private Dictionary<ItemCloth_Type, uint> m_CurrentFittingCloths = new Dictionary<ItemCloth_Type, uint>();
    private List<uint> m_CurrentFittingBadges = new List<uint>();
    /// <summary>
    /// Kept between calls so that each GetHotCommendData call can carry on from the last
    /// recommendation. Neither BeginFitting nor EndFitting resets it.
    /// </summary>
    private uint m_HotCommendIndex = 0;

    public Dictionary<ItemCloth_Type, uint> CurrentFittingCloths
    {
        get { return m_CurrentFittingCloths; }
    }

    public List<uint> CurrentFittingBadges
    {
        get { return m_CurrentFittingBadges; }
    }

    public void BeginFitting(PlayerBase player)
    {
        m_CurrentPlayer = player;
        m_CurrentFittingCloths.Clear();
        // Incrementing the enum walks every underlying value from Hair up to, but not including,
        // Max, and each value gets a key. IsValid relies on this loop filling at least one entry.
        for (ItemCloth_Type partType = ItemCloth_Type.ItemCloth_Type_Hair; partType < ItemCloth_Type.ItemCloth_Type_Max; ++partType)
        {
            m_CurrentFittingCloths[partType] = GetWornType(partType);
        }
        m_CurrentFittingBadges.Clear();
        for (int i = 0; i < BADGE_POS_COUNT; ++i)
        {
            m_CurrentFittingBadges.Add(0);
        }
    }

    /// <summary>
    /// A player is being fitted and what it wears is known.
    /// </summary>
    public bool IsValid()
    {
        return m_CurrentPlayer != null && m_CurrentFittingCloths.Count > 0;
    }

    /// <summary>
    /// The goods tried on that the player does not own yet: what a save would have to buy.
    /// </summary>
    public List<uint> GetNeedBuyList()
    {
        List<uint> list = GetCurFittingList();
        if (m_CurrentPlayer != null && m_CurrentPlayer.RoleItem != null)
        {
            // GetCurFittingList already leaves out worn items, and this step also drops anything
            // else the player owns. Without RoleItem the whole fitting list is returned.
            list.RemoveAll(itemType => m_CurrentPlayer.RoleItem.GetItemByType(itemType) != null);
        }
        return list;
    }

    /// <summary>
    /// The next hot recommendation for the fitted player's sex, in turn.
    /// </summary>
    public CHotCommend GetHotCommendData()
    {
        if (m_CurrentPlayer == null || m_CurrentPlayer.RoleAttr == null)
        {
            return null;
        }
        Sex_Type sexType = m_CurrentPlayer.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
        return CMallCommendData.GetNextHotCommend(sexType, ref m_HotCommendIndex);
    }

    public void EndFitting(PlayerBase player)
    {
        // An end call for any other player is ignored, so a late end from an earlier fitting
        // cannot wipe the current one.
        if (player == m_CurrentPlayer)
        {
            m_CurrentPlayer = null;
            m_CurrentFittingCloths.Clear();
            m_CurrentFittingBadges.Clear();
        }
    }

    public IEnumerator TryOnCloth(CItemInfo itemInfo)
    {
        if (itemInfo != null && m_CurrentPlayer != null)
        {
            ItemCloth_Type partType = (ItemCloth_Type)itemInfo.GetClothPos();
            // The type is recorded before the model loads, so GetCurFittingList lists it while the
            // load is still running.
            m_CurrentFittingCloths[partType] = itemInfo.m_nType;
            IEnumerator itor = m_CurrentPlayer.LoadBodyPartAsync(itemInfo.m_nType, partType, itemInfo.m_strAtlas + ".clh", itemInfo.ExcludeItems);
            // Each inner step becomes one frame. Values the inner enumerator yields are dropped
            // rather than handed to Unity, so they do not make it wait.
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// A part that may be left bare comes off; any other goes back to what the player wears.
    /// </summary>
    public IEnumerator TryOffCloth(CItemInfo itemInfo)
    {
        // Only an item that is currently shown can be taken off; for anything else this does
        // nothing.
        if (itemInfo != null && m_CurrentPlayer != null && IsCurrentFittingEquip(itemInfo))
        {
            ItemCloth_Type partType = (ItemCloth_Type)itemInfo.GetClothPos();
            // Either value makes GetCurFittingList skip the part: 0 is never listed, and the worn
            // type matches itself.
            m_CurrentFittingCloths[partType] = CommonFunc.InUnequipType(partType) ? 0 : GetWornType(partType);
            IEnumerator itor = m_CurrentPlayer.UnloadBodyPartAsync(partType, true, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    public IEnumerator TryOnBadge(uint itemType)
    {
        // When the only slot is already filled, GetIdleBadgePos returns 0, so the new type
        // overwrites the old one.
        int pos = GetIdleBadgePos();
        if (IsValidBadgePos(pos))
        {
            m_CurrentFittingBadges[pos] = itemType;
        }
        // Ends on its first MoveNext, so a caller that loops over it never yields a frame for it.
        yield break;
    }

    public IEnumerator TryOffBadge(int badgePos)
    {
        if (IsValidBadgePos(badgePos))
        {
            m_CurrentFittingBadges[badgePos] = 0;
        }
        yield break;
    }

    public IEnumerator TryOnVehicle(uint itemType)
    {
        // The slot is filled first, so the vehicle counts in the fitting list even when there is
        // no player to show it on.
        IEnumerator itor = TryOnBadge(itemType);
        while (itor.MoveNext())
        {
            yield return null;
        }
        if (m_CurrentPlayer != null)
        {
            itor = m_CurrentPlayer.LoadVehicleAsync(itemType, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    public IEnumerator TryOffVehicle()
    {
        // With one slot, GetIdleBadgePos returns 0 whether the slot is filled or empty, so the
        // slot holding the vehicle is the one cleared.
        IEnumerator itor = TryOffBadge(GetIdleBadgePos());
        while (itor.MoveNext())
        {
            yield return null;
        }
        if (m_CurrentPlayer != null)
        {
            itor = m_CurrentPlayer.RevertVehicleAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Puts player back in what it wears; the fitting starts again from there.
    /// </summary>
    public IEnumerator Revert(PlayerBase player, bool bShowLoading)
    {
        if (player == null)
        {
            yield break;
        }
        // Body, cloth effect, effect and vehicle are restored in turn, and each finishes before
        // the next starts.
        IEnumerator itor = player.RevertBodyAsync(bShowLoading);
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = player.RevertClothEffectAsync();
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = player.RevertEffectAsync(bShowLoading);
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = player.RevertVehicleAsync(bShowLoading);
        while (itor.MoveNext())
        {
            yield return null;
        }
        // Rereading the worn items afterwards drops every tried-on entry. A player that is not the
        // one being fitted is restored on the model only.
        if (player == m_CurrentPlayer)
        {
            BeginFitting(player);
        }
    }

    public IEnumerator RevertCurrentPlayer(bool bShowLoading)
    {
        // m_CurrentPlayer is read when this is called, not when the returned enumerator runs. A
        // null player makes that enumerator end at once.
        return Revert(m_CurrentPlayer, bShowLoading);
    }

    public int GetIdleBadgePos()
    {
        // Returns the first empty slot, or 0 when every slot is full. After EndFitting there are
        // no slots at all, so it returns 0, and IsValidBadgePos rejects 0 for the empty list.
        for (int i = 0; i < m_CurrentFittingBadges.Count; ++i)
        {
            if (m_CurrentFittingBadges[i] == 0)
            {
                return i;
            }
        }
        return 0;
    }

    public bool IsValidBadgePos(int badgePos)
    {
        return badgePos >= 0 && badgePos < m_CurrentFittingBadges.Count;
    }

    /// <summary>
    /// The goods tried on: shown item types that the player does not wear.
    /// </summary>
    public List<uint> GetCurFittingList()
    {
        List<uint> list = new List<uint>();
        foreach (KeyValuePair<ItemCloth_Type, uint> pair in m_CurrentFittingCloths)
        {
            // Example: hair worn as 100 and tried on as 205 lists 205. After TryOffCloth puts 100
            // back, the hair part is not listed.
            if (pair.Value != 0 && pair.Value != GetWornType(pair.Key))
            {
                list.Add(pair.Value);
            }
        }
        for (int i = 0; i < m_CurrentFittingBadges.Count; ++i)
        {
            if (m_CurrentFittingBadges[i] != 0)
            {
                list.Add(m_CurrentFittingBadges[i]);
            }
        }
        return list;
    }

    public bool IsCurrentFittingEquip(CItemInfo itemInfo)
    {
        if (itemInfo == null)
        {
            return false;
        }
        if (itemInfo.IsCloth())
        {
            uint itemType;
            // Cloth is matched on its own part, so the same type shown on a different part does
            // not count.
            return m_CurrentFittingCloths.TryGetValue((ItemCloth_Type)itemInfo.GetClothPos(), out itemType) && itemType == itemInfo.m_nType;
        }
        return m_CurrentFittingBadges.Contains(itemInfo.m_nType);
    }

    public bool CurrentPlayerHasCurrentEquip(ItemCloth_Type partType, uint itemType)
    {
        // A zero type is never treated as worn, even on a part where GetWornType also returns 0.
        return itemType != 0 && GetWornType(partType) == itemType;
    }

    private uint GetWornType(ItemCloth_Type partType)
    {
        // Returns 0 when there is no player, no item data or nothing equipped on the part, which
        // is the same value that marks an empty part in the fitting.
        if (m_CurrentPlayer != null && m_CurrentPlayer.RoleItem != null)
        {
            CEquipItem equip = m_CurrentPlayer.RoleItem.GetCurrentEquip(partType);
            if (equip != null && equip.ItemInfo != null)
            {
                return equip.ItemInfo.m_nType;
            }
        }
        return 0;
    }
}
