/*
 * Works out which skin item a player wears and turns it into a color. An ID of 0 means none is
 * chosen, and GetTrueSkinItemID then hands five lookups to CommonFunc.DoTaskList in this order:
 * transform outfit, candy skin, capsule column, current equip (only without a transform outfit),
 * and the configured initial skin for the player's sex. Each lookup writes the ref ID and returns
 * whether it found one. GetSkinColorByItem maps the resulting item's RGBA bytes to a Unity color,
 * defaulting to white.
 */
using System;
using UnityEngine;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Setting;


public class PlayerComSkinColor
{
    uint mCurSkinItemID;
    uint mCandySkinID;
    PlayerItem mPlayerItems;
    bool mIsBoy;

    public PlayerComSkinColor(PlayerItem playerItems, bool isBoy)
    {
        mPlayerItems = playerItems;
        mIsBoy = isBoy;
        mCurSkinItemID = 0;
        mCandySkinID = 0;
    }

    public uint CurSkinID
    {
        get { return mCurSkinItemID; }
        set { mCurSkinItemID = value; }
    }
    public uint SkinCandyID
    {
        get { return mCandySkinID; }
        set { mCandySkinID = value; }
    }

    public Color CurSkinColor
    {
        get
        {
            return GetSkinColor(CurSkinID);
        }
    }

    public uint GetTrueSkinItemID(uint skinItemID)
    { 
        // uint cannot be negative, so this only triggers for 0; a non-zero ID is returned
        // unchanged with no lookup.
        if (skinItemID <= 0)
        {
            CommonFunc.DoTaskList<uint>(ref skinItemID
                , GetColor_transform
                , GetColor_candy
                , GetColor_normal
                , GetColor_default
                , GetColor_initConfig
                );
        }
        return skinItemID;
    }

    public static Color GetSkinColorByItem(uint itemType)
    {   
        Color skinColor = Color.white;
        CSkinInfo skinInfo = ItemDataMgr.GetSkinInfoByID(itemType);
        if (skinInfo != null)
        {
            // Each 0–255 component is scaled to 0–1, e.g. m_nR 255 gives 1.0 and 128 gives about
            // 0.502.
            skinColor = new Color(skinInfo.m_nR / 255f,
                skinInfo.m_nG / 255f,
                skinInfo.m_nB / 255f,
                skinInfo.m_nA / 255f);
        }
        return skinColor;
    }

    private Color GetSkinColor(uint skinItemID)
    { 
        // The resolved ID stays local and CurSkinID is not updated, so the lookup chain reruns on
        // every CurSkinColor read.
        skinItemID = GetTrueSkinItemID(skinItemID);
        if (skinItemID > 0)
        {
            return GetSkinColorByItem(skinItemID);
        }

        return Color.white;
    }

    bool GetColor_transform(ref uint skinItemID)
    { 
        // Reset first so a failed lookup leaves 0 rather than the caller's value.
        skinItemID = 0;
        bool bOk = false;
        if(mPlayerItems != null && mPlayerItems.HasTransformCloth())
        {
            CEquipItem item = mPlayerItems.GetItemByPos(Item_Column.ItemPlayerColumn_ClothTransform, (int)(ItemCloth_Type.ItemCloth_Type_Skin)) as CEquipItem;
            if (item != null)
            {
                skinItemID = item.ItemInfo.m_nType;
                bOk = true;
            }
        }
        return bOk;
    }

    bool GetColor_candy(ref uint skinItemID)
    {
        // A non-zero SkinCandyID is taken as found; 0 reports no result.
        skinItemID = SkinCandyID;
        return skinItemID != 0;
    }

    bool GetColor_normal(ref uint skinItemID)
    {
        skinItemID = 0;
        bool bOk = false;
        if (mPlayerItems != null)
        {
            CEquipItem item = mPlayerItems.GetItemByPos(Item_Column.ItemPlayerColumn_ClothCapsule, (int)ItemCloth_Type.ItemCloth_Type_Skin) as CEquipItem;
            if (item != null)
            {
                skinItemID = item.ItemInfo.m_nType;
                bOk = true;
            }
        }
        return bOk;
    }

    bool GetColor_default(ref uint skinItemID)
    {
        skinItemID = 0;
        bool bOk = false;
        if (mPlayerItems != null && !mPlayerItems.HasTransformCloth())
        {
            CEquipItem equip = mPlayerItems.GetCurrentEquip(ItemCloth_Type.ItemCloth_Type_Skin);
            if (equip != null)
            {
                skinItemID = equip.ItemInfo.m_nType;
                bOk = true;
            }
        }
        return bOk;
    }

    bool GetColor_initConfig(ref uint skinItemID)
    {
        bool bOk = false;
        string initBodyItemID = SystemSetting.GetInitEquipResStr(ItemCloth_Type.ItemCloth_Type_Skin, mIsBoy);
        // On a parse failure TryParse sets skinItemID to 0 and this returns false.
        if (UInt32.TryParse(initBodyItemID, out skinItemID))
        {
            bOk = true;
        }
        return bOk;
    }

    public void CopyFrom(PlayerComSkinColor comSkinColor)
    {
        // Only the two IDs are copied; the item source and sex given to the constructor stay as
        // they were.
        mCurSkinItemID = comSkinColor.mCurSkinItemID;
        mCandySkinID = comSkinColor.mCandySkinID;
    }
}
