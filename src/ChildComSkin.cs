/*
 * Holds a child's current skin item and skin IDs and turns a skin ID into a Color. An ID of 0
 * falls back to the initial skin configured for boys or girls, as chosen by isBoy, and the colour
 * is white when no skin entry is found.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class ChildComSkin
{
	private NewChild m_newChild;
	private uint m_CurSkinItemID;
	private uint m_CurSkinID;
	private bool m_IsBoy;

	public ChildComSkin (NewChild child, bool isBoy)
	{
		m_newChild = child;
		m_CurSkinItemID = 0;
		m_CurSkinID = 0;
		m_IsBoy = isBoy;
	}
	
	public uint CurSkinItemID {
		get { return m_CurSkinItemID; }
		set { m_CurSkinItemID = value; }
	}
	
	public uint CurSkinID {
		get { return m_CurSkinID; }
		set { m_CurSkinID = value; }
	}
	
	public Color CurSkinColor {
		get { return GetSkinColor(CurSkinID);}
	}
	
	private Color GetSkinColor (uint skinItemID)
	{
		// A zero ID is first replaced by the initial-config skin; if that also gives 0, the colour
		// stays white.
		skinItemID = GetTrueSkinItemID(skinItemID);
		if (skinItemID > 0) {
			return GetSkinColorByItem (skinItemID);
		}
		
		return Color.white;
	}
	
	public uint GetTrueSkinItemID(uint skinItemID)
	{
		if(skinItemID <= 0)
		{
			skinItemID = GetColor_initConfig(skinItemID);
		}
		return skinItemID;
	}
	private uint GetColor_initConfig(uint skinItemID)
	{
        string resStr = PrideLor.Client.Data.Setting.SystemSetting.GetInitChildEquipResStr(ChildItemType.ItemType_Skin, m_IsBoy);
		// On parse failure TryParse sets skinItemID to 0, so the method returns either the parsed
		// value or 0.
		if (uint.TryParse(resStr, out skinItemID))
		{
            return skinItemID;
		}
		return skinItemID;
	}
	
	public Color GetSkinColorByItem (uint itemType)
	{
		Color tempColor = Color.white;
        PrideLor.Client.Data.Item.CSkinInfo thisSkinItemData = PrideLor.Client.Data.StaticData.ItemDataMgr.GetSkinInfoByID(itemType);
		if (thisSkinItemData != null) {
			// Channel bytes from 0 to 255 are scaled to 0 to 1; for example, R 255 becomes 1.0 and
			// 128 becomes about 0.502.
			tempColor = new Color (thisSkinItemData.m_nR / 255.0f, thisSkinItemData.m_nG / 255.0f, thisSkinItemData.m_nB / 255.0f, thisSkinItemData.m_nA / 255.0f);
		}
		return tempColor;
	}
	
	public void CopyFrom (ChildComSkin comSkinColor)
	{
		m_CurSkinItemID = comSkinColor.m_CurSkinItemID;
		m_CurSkinID = comSkinColor.m_CurSkinID;
	}
}
