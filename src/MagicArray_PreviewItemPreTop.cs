/*
 * Header cell for a preview entry that looks up every listed item id, shows the entry name and
 * duration, and loads a background texture by name. InitUI records the control and the texture
 * name, then restarts the load coroutine. OnDisable stops that coroutine, releases the texture and
 * empties the item list, so a later InitUI starts from a clean state. Clicking preview sends all
 * collected items to the control.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.MagicArray;
using UnityEngine;
using static PrideLor.Client.Data.StaticData;

/// <summary>
/// 魔法阵预览界面
/// </summary>
public class MagicArray_PreviewItemPreTop : DragpanelItem
{
	#region UI variables
	[SerializeField]
	private UILabel m_LabelName;
	[SerializeField]
	private UILabel m_LabelMature;
	[SerializeField]
	private UITexture m_BgTexture;
	#endregion

	#region Logic variables
	private MagicArray_PreviewControl m_PreviewControl;
	private System.Collections.Generic.List<CItemInfo> m_ItemInfoList = new System.Collections.Generic.List<CItemInfo>();
	private string m_TextureName;
	#endregion

	#region Public interface
	public void InitUI(MagicArrayPreviewItem previewItem, string strIconName, string strPreviewName, MagicArray_PreviewControl previewControl)
	{
		m_PreviewControl = previewControl;
		if (null != previewItem)
		{
			// Ids that don't resolve to item data are skipped, so the list can be shorter than
			// m_listPreviewIds.
			for (int i = 0; i < previewItem.m_listPreviewIds.Count; i++)
			{
				CItemInfo itemInfo = ItemDataMgr.GetByID(previewItem.m_listPreviewIds[i]);
				if (null != itemInfo)
				{
					m_ItemInfoList.Add(itemInfo);
				}
			}
			m_LabelMature.text = GetTimeStr(previewItem.m_nMatune);
			m_LabelName.text = strPreviewName;
		}
		m_TextureName = strIconName;

		// Starting and stopping by string name is what allows StopCoroutine(string) to cancel an
		// earlier load, so only one load runs per cell.
		StopCoroutine("StartLoadBgTexture");
		StartCoroutine("StartLoadBgTexture");
	}
	#endregion

	#region Private functions

	/// <summary>
	/// 获取时间显示(单位：天，小时，分)
	/// </summary>
	/// <param name="validTime">单位：分钟</param>
	/// <returns></returns>
	private string GetTimeStr(int validTime)
	{
		string sValue = string.Empty;
		if (validTime >= 0)
		{
			// When days are present, the result shows days and hours and drops minutes; otherwise
			// it shows hours and minutes. A part is left out when its value is zero.
			GameTime timeMgr = new GameTime(validTime);
			if (timeMgr.Day > 0)
			{
				sValue += timeMgr.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
				if (timeMgr.Hour > 0)
				{
					sValue += timeMgr.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
				}
			}
			else
			{
				if (timeMgr.Hour > 0)
				{
					sValue += timeMgr.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
				}
				if (timeMgr.Minute > 0)
				{
					sValue += timeMgr.Minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
				}
			}
		}
		else if (validTime == -1)
		{
			sValue = SystemTips.GetTipsContent("ItemBag_Forever");
		}
		return sValue;
	}

	void OnDisable()
	{
		StopCoroutine("StartLoadBgTexture");
		ReleaseLoadBgTexture();
		m_ItemInfoList.Clear();
	}
	#endregion

	#region UI delegates
	/// <summary>
	/// 点击预览按钮
	/// </summary>
	private void OnClickPreview()
	{
		m_PreviewControl.RequestPreviewEquip(m_ItemInfoList);
	}
	#endregion

	#region  From UIWndLoader

	/// <summary>
	/// 下载背景资源
	/// </summary>
	/// <returns></returns>
	private System.Collections.IEnumerator StartLoadBgTexture()
	{
		Texture tex = UIWndLoader.GetTexture(m_TextureName);
		if (tex == null)
		{
			// The loader's enumerator is stepped by hand, with one MoveNext per frame, until it
			// finishes. The texture is then fetched again from the loader's cache.
			System.Collections.IEnumerator itor = UIWndLoader.LoadTexture(m_TextureName);
			while (itor.MoveNext())
			{
				yield return null;
			}
		}

		tex = UIWndLoader.GetTexture(m_TextureName);
		if (tex != null)
		{
			m_BgTexture.mainTexture = tex;
		}
	}

	/// <summary>
	/// 释放背景资源
	/// </summary>
	private void ReleaseLoadBgTexture()
	{
		m_BgTexture.mainTexture = null;
		// The texture is released under the name stored by the last InitUI call.
		UIWndLoader.ReleaseTexture(m_TextureName);
	}
	#endregion
}
