/*
 * Fills the equipment grid with one entry per item ID, using a lazily created item cache that is
 * reset on each call, and wires every entry to the card controller.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;

	public class InfocardUI_EquiptList : MonoBehaviour
	{
		[SerializeField]
		private InfocardUI_Control m_Control;
	
		[SerializeField]
		private UIPanel    m_Panel;
	
		[SerializeField]
		private UISimpleGrid m_EquiptGrid;
	
		[SerializeField]
		private GameObject m_Preb;

		private DragpanelItemCache<InfocardUI_EquiptItem> m_ItemCache;
	
		public void InitEquiptItemList(List<uint> equiptList)
		{
			if (m_ItemCache == null)
			{
				m_ItemCache = new DragpanelItemCache<InfocardUI_EquiptItem>(m_Preb, m_EquiptGrid);
			}
		
			m_ItemCache.ResetCache();

			for(int index = 0; index < equiptList.Count; index++)
			{
				InfocardUI_EquiptItem item = m_ItemCache.OccupyItem();
			
				if(item != null)
				{
					item.m_EventReciv = m_Control;
					item.SetEquiptItemInfo(equiptList[index]);
				}
			}
		}
	
		/// <summary>
		/// Turns the panel's rendering on or off.
		/// </summary>
		private void RefreshPanel(bool state)
		{
			this .m_Panel.enabled = state;
		}
	}
