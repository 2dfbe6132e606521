/*
 * Shows the zone list for the lantern co-op lobby once the shared zone data has arrived, and
 * scrolls it so a chosen zone sits at a dock point. Update polls LanternData.m_InstanceZoneList
 * each frame; on the first frame it is non-empty, it builds one item per zone the player may
 * enter, and then relocates to the start zone. OpenZoneList can be called before or after that
 * build. If it comes before, it stores the requested zone and sets a flag so the build honours it
 * instead of zone 1.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

/// <summary>
/// 大灯笼合作模式，子区大厅界面
/// </summary>
[RequireComponent(typeof(UISimpleGrid))]
public class LobbyUI_DMatchZoneList : MonoBehaviour 
{
	#region 组件属性

	/// <summary>
	/// 跳转控制
	/// </summary>
	[SerializeField]
	private LobbyUI_DMatchApply m_MatchApply;

	/// <summary>
	/// 查看区域列表的UI Panel
	/// </summary>
	[SerializeField]
	private UIPanel m_PanelZone;

	/// <summary>
	/// 拖动面板
	/// </summary>
	[SerializeField]
	private UIDraggablePanel m_DragPanel;

	/// <summary>
	/// 简单格子负责排序
	/// </summary>
	[SerializeField]
	private UISimpleGrid m_SimpleGrid;

	/// <summary>
	/// 排序的Transform坐标基准
	/// </summary>
	[SerializeField]
	private Transform m_TransDock;

	/// <summary>
	/// 预设区域元素
	/// </summary>
	[SerializeField]
	private GameObject m_GoPrebElem;

	/// <summary>
	/// 新生成区域排序的间隔坐标偏差
	/// </summary>
	[SerializeField]
	private Vector3 m_VecShifting = Vector3.zero;

	#endregion

	#region 组件方法

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		//获取到初始化的消息之后再自动初始化界面
		if (LanternData.m_InstanceZoneList.Count > 0 && !m_bStart)
		{
			m_bStart = true;
			if (m_GoPrebElem != null && m_SimpleGrid != null)
			{
				mZoneList = LanternData.m_InstanceZoneList;
				// mZoneList refers to the same list object as LanternData.m_InstanceZoneList, so
				// this sorts the shared list in place by zone index.
				mZoneList.Sort((a, b) => { return a.m_ZoneIndex.CompareTo(b.m_ZoneIndex); });

				//判断我的形象评分
				int fashionValue = 0;
				mMainPlayer = CommonLogicData.MainPlayer;
				if (mMainPlayer != null && mMainPlayer.RoleAttr != null)
				{
					// Stays 0 when there is no main player or no attributes, which then admits
					// only zone 1 and zones whose required value is 0 or less.
					fashionValue = (int)mMainPlayer.RoleAttr.FashionValue;
				}

				for (int i = 0; i < mZoneList.Count; i++)
				{
					mTmpInfo = mZoneList[i];
					// Index 0 and inactive zones are skipped. Zone 1 is added regardless of score;
					// any other zone needs fashionValue >= m_ZoneFashionValue, e.g. a score of 120
					// skips a zone requiring 150.
					if (mTmpInfo != null && mTmpInfo.m_ZoneIndex != 0 && mTmpInfo.m_HasActivated)
					{
						bool bFirst = mTmpInfo.m_ZoneIndex == 1;//主城是必然会有的
						if (bFirst || fashionValue >= mTmpInfo.m_ZoneFashionValue)
						{
							AddZoneItem(mTmpInfo.m_ZoneIndex, mTmpInfo.m_ZoneName, bFirst);
						}
					}
				}

				// Right after the build the dock is zone 1's id. So a start zone of 3 scrolls the
				// list, while a start zone of 1 leaves it where it is.
				RelocateMode(m_nStartZoneID);
			}
		}
	}

	#endregion

	#region 业务方法

	/// <summary>
	/// 新增一个子区选择项
	/// </summary>
	/// <param name="zoneID">区域编号</param>
	/// <param name="zoneName">区域名称</param>
	private void AddZoneItem(byte zoneID, string zoneName, bool bFirst)
	{
		GameObject goNew = Instantiate(m_GoPrebElem, m_GoPrebElem.transform.localPosition, m_GoPrebElem.transform.localRotation) as GameObject;
		if (goNew != null)
		{
			LobbyUI_DMatchZoneItem item = goNew.GetComponent<LobbyUI_DMatchZoneItem>();
			if (item != null)
			{
				// Items whose prefab lacks LobbyUI_DMatchZoneItem are destroyed rather than placed
				// in the grid.
				m_SimpleGrid.AddItemToGrid(goNew, m_VecShifting);
				item.SetZone(zoneID, zoneName);
				item.SetMatchApply(this.m_MatchApply);
				if (bFirst)
				{
					m_nDockZoneID = item.ZoneID;
					// When OpenZoneList ran first, m_bIgnore keeps its requested zone from being
					// overwritten by zone 1.
					if (!m_bIgnore) { m_nStartZoneID = m_nDockZoneID; }
				}
			}
			else
			{
				Destroy(goNew);
			}
		}
	}

	/// <summary>
	/// 重定向到默认地点
	/// </summary>
	/// <param name="zoneID">区域编号</param>
	private void RelocateMode(byte zoneID)
	{
		// Does nothing when the zone is already docked or no child item carries that zone id.
		if (m_nDockZoneID != zoneID)
		{
			foreach (Transform t in transform)
			{
				LobbyUI_DMatchZoneItem item = t.GetComponent<LobbyUI_DMatchZoneItem>();
				if (item != null && item.ZoneID == zoneID)
				{
					//中心偏离计算
					Vector3 vecSelf = m_DragPanel.cachedTransform.InverseTransformPoint(t.position);
					Vector3 vecDock = m_DragPanel.cachedTransform.InverseTransformPoint(m_TransDock.position);
					Vector3 mvOffset = vecDock - vecSelf;
					m_DragPanel.MoveRelative(mvOffset, false);
					m_DragPanel.RestrictWithinBounds(true);

					m_nDockZoneID = zoneID;
				}
			}
		}
	}

	/// <summary>
	/// 打开子区选择列表
	/// </summary>
	public void OpenZoneList(byte zoneID)
	{
		m_PanelZone.gameObject.SetActive(true);
		if (m_bStart)
		{
			// Before the build, the zone id is only remembered here; Update applies it once the
			// items exist.
			RelocateMode(zoneID);
		}
		else
		{
			m_bIgnore = true;
			m_nStartZoneID = zoneID;
		}
	}

	#endregion

	#region 消息响应

	/// <summary>
	/// 探出的动画播放完毕了
	/// </summary>
	private void OnTanchuFinishEvent()
	{
		SetPanelState(true);
	}

	/// <summary>
	/// 缩进的动画播放完毕了
	/// </summary>
	private void OnSuojinFinishEvent()
	{
		SetPanelState(false);
	}

	/// <summary>
	/// 设置子区列表可用状态
	/// </summary>
	/// <param name="state">启用与否</param>
	public void SetPanelState(bool state)
	{
		// Toggles the UIPanel component only, not its GameObject, which OpenZoneList activates.
		this.m_PanelZone.enabled = state;
	}

	#endregion

	#region 业务成员

	/// <summary>
	/// 是否已经启动
	/// </summary>
	private bool m_bStart = false;

	/// <summary>
	/// 是否忽略了服务器默认值
	/// </summary>
	private bool m_bIgnore = false;
	/// <summary>
	/// 初始默认地点
	/// </summary>
	private byte m_nStartZoneID = 0;

	/// <summary>
	/// 启动区域编号
	/// </summary>
	private byte m_nDockZoneID = 0;

	/// <summary>
	/// 待访问的区域数据结构
	/// </summary>
	private List<LanternInstanceZoneBriefInfo> mZoneList;

	/// <summary>
	/// 临时的区域数据结构
	/// </summary>
	private LanternInstanceZoneBriefInfo mTmpInfo;

	/// <summary>
	/// 我个人
	/// </summary>
	private PlayerBase mMainPlayer;

	#endregion

}
