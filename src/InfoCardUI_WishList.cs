/*
 * Fills the wish grid from a list of item IDs using a reusable item cache. While enabled, it
 * subscribes to OnBgChange to keep every entry's background in step with the business card
 * background.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;

public class InfocardUI_WishList : MonoBehaviour
{
	[SerializeField]
	private InfocardUI_Control m_Control;

	[SerializeField]
	private UISimpleGrid m_WishGrid;
	
	[SerializeField]
	private GameObject m_Preb;

	[SerializeField]
	private BusinessCardBgChange m_BusinessCardBgChange;

	private DragpanelItemCache<InfocardUI_WishItem> m_ItemCache;
	private BusinessCardBgConfig m_BusinessCardBg;

	void OnEnable()
	{
		if(m_BusinessCardBgChange != null)
		{
			m_BusinessCardBgChange.OnBgChange += SetBusinessCardBg;
		}
	}

	void OnDisable()
	{
		if(m_BusinessCardBgChange != null)
		{
			m_BusinessCardBgChange.OnBgChange -= SetBusinessCardBg;
		}
	}

	/// <summary>
	/// listIsOnSell is read at the same index as wishList, so it needs at least as many entries.
	/// </summary>
	public void InitWishItemList(List<uint> wishList, List<bool> listIsOnSell)
	{
		if(m_BusinessCardBgChange != null)
		{
			m_BusinessCardBg = m_BusinessCardBgChange.BgConfig;
		}

		if (m_ItemCache == null)
		{
			m_ItemCache = new DragpanelItemCache<InfocardUI_WishItem>(m_Preb, m_WishGrid);
		}
		
		// Resetting the cache before occupying items lets entries from an earlier call be reused.
		m_ItemCache.ResetCache();

		for(int index = 0; index < wishList.Count; index++)
		{

			InfocardUI_WishItem item = m_ItemCache.OccupyItem();

			if(item != null)
			{
				item.m_EventReciv = m_Control;
				item.SetWishItemInfo(wishList[index], listIsOnSell[index]);

				BusinessCardBgChange.ChangeBg(item.GetComponent<BusinessCardBgChange>(), m_BusinessCardBg);
			}
		}
	}

	private void SetBusinessCardBg(BusinessCardBgConfig bg)
	{
		// The background is reapplied to every cached entry only when the config actually changes,
		// and null entries are skipped.
		if(bg != m_BusinessCardBg)
		{
			m_BusinessCardBg = bg;

			var itemList = m_ItemCache != null ? m_ItemCache.ItemList : null;
			InfocardUI_WishItem item = null;
			for(int i = 0, count = itemList != null ? itemList.Count : 0; i < count; ++i)
			{
				item = itemList[i];
				if(item == null)
					continue;

				BusinessCardBgChange.ChangeBg(item.GetComponent<BusinessCardBgChange>(), m_BusinessCardBg);
			}
		}
	}
}
