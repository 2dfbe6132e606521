/*
 * One scrolling wish-list entry showing an item's name and icon, with send and wish buttons that
 * forward the item ID to the card controller. The icon loads asynchronously and falls back to a
 * default texture when none is found. The entry is disabled when the item is not on sale. Items
 * absent from a New package offer a full download when clicked.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;
	
public class InfocardUI_WishItem : DragpanelItem
{
	[SerializeField]
	private UILabel      m_ItemName;
	[SerializeField]
	private UITexture    m_ItemIcon;
	[SerializeField]
	private GameObject   m_LoadingTexture;
	[SerializeField]
	private GameObject	 m_BtnGroup;
	
	[SerializeField]
	private Texture2D  m_DefaultTexture;

	[SerializeField]
	private GameObject	m_NoneRes;

	[SerializeField]
	private BoxCollider m_ColliderItem;
	[SerializeField]
	private GameObject m_objTipsUnSell;
	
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
			SetToDefaultWishIcon();
			
			Debug.Log("InfocardUI_WishItem LoadIconFinish,There is no Texture: " + strKey);
		}
		
		EnableLoadingTexture(false);
	}
	
	/// <summary>
	/// 设置许愿道具信息
	/// </summary>
	public void SetWishItemInfo(uint itemID, bool isOnSell)
	{
		// The on-sale collider and tip are updated on every call, whatever the item.
		m_ColliderItem.enabled = isOnSell;
		m_objTipsUnSell.SetActive(!isOnSell);

		bool bRes = true ;
		// Item data reloads only when nothing is cached, the ID is 0 or the ID changed.
		if (null == m_ItemInfo || (0 == m_ItemID) || (m_ItemID != itemID) )
		{
			CItemInfo item = ItemDataMgr.GetByID(itemID);
			if (null != item)
			{
				gameObject.name = "Item_" + itemID;
				m_ItemID = itemID;
				m_ItemName.text = item.m_strName ;
				
				m_ItemInfo = item;
				
				EnableLoadingTexture(true);
				
				IconLoader.LoadTextureAsync(m_ItemInfo.m_strIcon, LoadIconFinish);

				// Clothing not included in a New package marks the resource missing and shows
				// m_NoneRes. When the item is unchanged this check is skipped, so bRes stays true
				// and m_NoneRes is hidden.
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
			SetToDefaultWishIcon();
			
			IconLoader.ReleaseTexture(m_ItemInfo.m_strIcon, LoadIconFinish);
			
			// Clearing m_ItemInfo makes the next SetWishItemInfo reload, even for the same ID.
			m_ItemInfo = null;
		}
	}
	
	private void OnClickSendBtn()
	{
		if(m_EventReciv != null)
		{
			m_EventReciv.RequestSendItem(m_ItemID);
		}
		m_BtnGroup.SetActive( false) ;
	}
	
	private void OnClickWishBtn()
	{
		if(m_EventReciv != null)
		{
			m_EventReciv.RequestWishItem(m_ItemID);
		}
		m_BtnGroup.SetActive( false) ;
	}
	
	private void OnClick()
	{
		if( m_ItemInfo != null && !m_ItemInfo.m_bIsNew && CommonValue.s_PackageType == Package_Type.New )
		{
			// The tip text takes an empty first argument and the package size as the second.
			TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips",new string[]{"",CommonValue.PackageSize}),OnDownPackageCallBk);
		}
	}
	
	private void OnDownPackageCallBk()
	{
		PAutoUpdateLogic.DownloadPackage();
	}
	
	private void SetToDefaultWishIcon()
	{
		m_ItemIcon.mainTexture = m_DefaultTexture;
		m_ItemIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(m_DefaultTexture);
	}
}
