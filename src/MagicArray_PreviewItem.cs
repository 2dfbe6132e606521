/*
 * Shows one preview entry as a single goods slot with a radio-style checkbox, keeping the entry's
 * first item in m_ItemInfoList. Checking an equipment item reveals the preview button.
 * Non-equipment items, and badges whose m_anType[2] is not 2, show their intro text in an OK tips
 * box instead. The preview button passes the stored list to the shared preview control.
 * InitPreview appends to the list, so reuse relies on OnHideItem having emptied it first.
 */
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.MagicArray;
using UnityEngine;
using static PrideLor.Client.Data.StaticData;

/// <summary>
/// 魔法阵预览界面
/// </summary>
public class MagicArray_PreviewItem : DragpanelItem
{

	#region UI variables
	[SerializeField]
	private GlobUI_GoodsItem m_Item;
	[SerializeField]
	private UICheckboxExtern m_Checkbox;
	[SerializeField]
	private UIImageButton m_BtnPreview;
	#endregion

	#region Logic variables
	private MagicArray_PreviewControl m_Control;
	private System.Collections.Generic.List<CItemInfo> m_ItemInfoList;
	#endregion

	#region Built-in functions
	void Awake()
	{
		// The preview button starts hidden and only appears once OnCheckItem accepts a checked
		// equipment item.
		m_BtnPreview.gameObject.SetActive(false);
	}
	#endregion

	#region DragpanelItem override
	public override void OnHideItem()
	{
		base.OnHideItem();
		ClearPreview();
	}
	#endregion

	#region Public interface
	/// <summary>
	/// 初始化预览界面
	/// </summary>
	/// <param name="previewItem"></param>
	/// <param name="rootTrans"></param>
	/// <param name="control"></param>
	public void InitPreview(MagicArrayPreviewItem previewItem, Transform rootTrans, MagicArray_PreviewControl control)
	{
		m_Control = control;
		// The list is created once and then reused; ClearPreview empties it rather than replacing
		// it.
		if (null == m_ItemInfoList)
		{
			m_ItemInfoList = new System.Collections.Generic.List<CItemInfo>();
		}

		if (null != previewItem)
		{
			m_Checkbox.CheckedInstantly = false;
			// Every item on a page is given the same root transform, so their checkboxes act as
			// one radio group.
			m_Checkbox.radioButtonRoot = rootTrans;

			// Only the first preview id is used, so the list here holds at most one item. If the
			// lookup fails, the slot keeps the hidden state that ClearPreview left it in.
			CItemInfo itemInfo = ItemDataMgr.GetByID(previewItem.m_listPreviewIds[0]);
			if (null != itemInfo)
			{
				m_ItemInfoList.Add(itemInfo);
				m_Item.gameObject.SetActive(true);
				m_Item.InitGlobItem(previewItem.m_listPreviewIds[0], previewItem.m_nCount, previewItem.m_nMatune);
			}
		}
	}
	#endregion

	#region Private functions

	/// <summary>
	/// 清理预览界面
	/// </summary>
	private void ClearPreview()
	{
		m_Checkbox.radioButtonRoot = null;
		m_Checkbox.CheckedInstantly = false;

		m_Item.gameObject.SetActive(false);

		m_BtnPreview.gameObject.SetActive(false);
		m_ItemInfoList.Clear();
	}
	#endregion

	#region UI delegates

	/// <summary>
	/// checkbox回调
	/// </summary>
	/// <param name="isCheck"></param>
	private void OnCheckItem(bool isCheck)
	{
		if (isCheck)
		{
			if (null != m_ItemInfoList && m_ItemInfoList.Count > 0)
			{
				if (null != m_ItemInfoList[0])
				{
					if (m_ItemInfoList[0].IsEquip())
					{
						// A badge whose m_anType[2] equals 2 falls through to the preview button;
						// other badges only show their intro.
						if (m_ItemInfoList[0].IsBadge() && m_ItemInfoList[0].m_anType[2] != 2)
						{
							TipsBoxMgr.ShowOKTipsBox(m_ItemInfoList[0].m_strIntro, null);
						}
						else
						{
							m_BtnPreview.gameObject.SetActive(true);
						}
					}
					else
					{
						TipsBoxMgr.ShowOKTipsBox(m_ItemInfoList[0].m_strIntro, null);
					}
				}
			}
		}
		else
		{
			m_BtnPreview.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 点击预览按钮
	/// </summary>
	private void OnClickPreviewBtn()
	{
		if (null != m_Control)
		{
			// The whole list is passed on, which holds either zero or one item.
			m_Control.RequestPreviewEquip(m_ItemInfoList);
		}
	}
	#endregion

}
