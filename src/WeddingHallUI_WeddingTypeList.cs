/*
 * Fills the draggable grid of wedding room types from the static room data, and clears it again.
 */
using System.Collections.Generic;

using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Couple;

using UnityEngine;

public class WeddingHallUI_WeddingTypeList : MonoBehaviour
{
	[SerializeField]
	private WeddingHallUI_Create m_Control;
	[SerializeField]
	private UIDraggablePanel m_DragPanel;
	[SerializeField]
	private UIDraggableGrid m_TypeGrid;
	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;

	//裁剪面板缩放
	private Vector3 mScale = Vector3.zero;

	void Awake()
	{
		// 设置偏移
		m_TypeGrid.InitOffset(m_Shifting);
		// 绑定数据
		m_TypeGrid.AttachData(m_Control);
		// The control is attached first and the panel second, so WeddingHallUI_WeddingTypeItem
		// reads index 1 as the panel.
		m_TypeGrid.AttachData(m_DragPanel);

		// 缩放为0时要处理一下
		mScale.x = Mathf.Approximately(m_DragPanel.scale.x, 0.0f) ? 0.0f : 1.0f;
		// mScale is 0 on an axis where the panel's scale is near zero, and 1 otherwise.
		mScale.y = Mathf.Approximately(m_DragPanel.scale.y, 0.0f) ? 0.0f : 1.0f;
	}

	/// <summary>
	///初始化婚礼房间类型列表
	/// </summary>
	public void InitRoomTypeList()
	{
		// 清理
		m_TypeGrid.ClearData();
		// Refreshing and resetting after the clear empties the view before the new types are
		// added.
		m_TypeGrid.RefreshGrid();
		m_DragPanel.ResetPosition();

		// 添加
		List<WeddingRoomSceneInfo> l_Info = PrideLor.Client.Data.StaticData.WeddingRoomMgr.GetAllWeddingRoomType();
		for(int i = 0; i < l_Info.Count; ++i)
		{
			m_TypeGrid.AddData(l_Info[i]);
		}

		// 刷新
		m_TypeGrid.RefreshGrid();
	}

	/// <summary>
	///清空婚礼房间类型列表
	/// </summary>
	public void ClearRoomTypeList()
	{
		// 清理
		m_TypeGrid.ClearData();
		m_TypeGrid.RefreshGrid();
		m_DragPanel.ResetPosition();
	}
}
