/*
 * One scrolling equipment entry showing an item's name and icon, with a buy button that forwards
 * the item ID to the card controller. The icon loads asynchronously and falls back to a default
 * texture when missing. Items absent from a New package show a missing-resource marker and offer a
 * full download when clicked.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;

public class InfocardUI_EquiptItem : DragpanelItem
{
	[SerializeField]
	private UILabel      m_ItemName;
	[SerializeField]
	private GameObject   m_LoadingTexture;
	[SerializeField]
	private UITexture    m_ItemIcon;
	[SerializeField]
	private GameObject	m_BuyBtn ;
	
	[SerializeField]
	private Texture2D  m_DefaultTexture;
	[SerializeField]
	private GameObject	m_NoneRes;
	public InfocardUI_Control    m_EventReciv;
	private uint m_ItemID;
	private CItemInfo m_ItemInfo;
	
	void EnableLoadingTexture(bool isEnable)
	{
		m_LoadingTexture.SetActive(isEnable);
	}
	
	void LoadIconFinish(string strKey)
	{
		Texture iconTexture = IconLoader.GetTexture(strKey);
		
		if(iconTexture != null)
		{
				m_ItemIcon.mainTexture = iconTexture;
				m_ItemIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(iconTexture);
		}
		else
		{
			SetToDefaultEquipIcon();
			
			Debug.Log("InfocardUI_EquiptItem LoadIconFinish, Icon: " + strKey + " not exist");
		}
		
		EnableLoadingTexture(false);
	}
	
	public void SetEquiptItemInfo(uint itemID)
	{
		bool bRes = true ;
		// Reloads only when nothing is cached, the ID is 0 or the ID changed.
		if (null == m_ItemInfo || (0 == m_ItemID) || (m_ItemID != itemID) )
		{
			CItemInfo item = ItemDataMgr.GetByID(itemID);
			if (null != item)
			{
				m_ItemID = itemID;
				m_ItemName.text = item.m_strName;
				
				if (null != m_ItemInfo)
				{
					// The previous icon request is released before the new one is loaded, so the
					// entry holds one icon at a time.
					IconLoader.ReleaseTexture(m_ItemInfo.m_strIcon, LoadIconFinish);
				}
				m_ItemInfo = item;
				
				EnableLoadingTexture(true);
				
				IconLoader.LoadTextureAsync(item.m_strIcon, LoadIconFinish);

				// Clothing not in a New package shows m_NoneRes. If the item is unchanged, bRes
				// stays true and the marker is hidden.
				if( CommonValue.s_PackageType == Package_Type.New && !m_ItemInfo.m_bIsNew && m_ItemInfo.IsCloth())
				{
					bRes = false ;
				}
			}
		}
		if(m_NoneRes != null)
		{
			m_NoneRes.SetActive(!bRes);
		}
	}
	
	void OnDisable()
	{
		if(m_ItemInfo != null)
		{
			SetToDefaultEquipIcon();
			
			// Releasing the icon and clearing m_ItemInfo forces a full reload the next time the
			// entry is set.
			IconLoader.ReleaseTexture(m_ItemInfo.m_strIcon, LoadIconFinish);
			
			m_ItemInfo = null;
		}
	}
	
	private void OnClickBuyBtn()
	{
		if(m_EventReciv != null)
		{
			m_EventReciv.RequestBuyItem(m_ItemID);
		}
		// The buy button hides after every click, even when no receiver is set.
		m_BuyBtn.SetActive( false) ;
	}
	
	private void OnClick()
	{
		if( m_ItemInfo != null && !m_ItemInfo.m_bIsNew && CommonValue.s_PackageType == Package_Type.New )
		{
			TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips",new string[]{"",CommonValue.PackageSize}),OnDownPackageCallBk);
		}
	}
	
	private void OnDownPackageCallBk()
	{
		PAutoUpdateLogic.DownloadPackage();
	}
	
	private void SetToDefaultEquipIcon()
	{
		m_ItemIcon.mainTexture = m_DefaultTexture;
		m_ItemIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(m_DefaultTexture);
	}
}
