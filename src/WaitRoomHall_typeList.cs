/*
 * Fills the wait-room scene type grid. Scenes come from StaticData, are sorted with four comparers
 * (creatable, VIP rank, theme room, scene ID) and are added as grid data for WaitRoomHall_typeItem
 * cells to display. Awake gives the grid its offset and attaches the create-room control and the
 * drag panel as cell data.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PrideLor.Client.Data;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.ThemeCheck;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.VIP;
using PrideLor.Client.Data.Transform;

public class WaitRoomHall_typeList : MonoBehaviour
{
	[SerializeField]
    private LobbyUI_DCreateRoomNormal m_Control = null;

    [SerializeField]
    private UIDraggablePanel m_DragPanel = null;

    [SerializeField]
    private UIDraggableGrid m_TypeGrid = null;

	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;

	private AmusementThemeCheck m_themeCheck = new AmusementThemeCheck();

	void Awake()
	{
		if(m_TypeGrid != null)
		{
			m_TypeGrid.InitOffset(m_Shifting);
			m_TypeGrid.AttachData(m_Control);
			m_TypeGrid.AttachData(m_DragPanel);
		}
	}
	
    public void InitTypeList() 
	{
		if (m_TypeGrid != null && m_DragPanel != null)
		{
			// The grid is emptied and redrawn, and the panel scrolled back, before new data is
			// added, so no old cells remain.
			m_TypeGrid.ClearData();
			m_TypeGrid.RefreshGrid();
			m_DragPanel.ResetPosition();

			// get scene list
			List<VIPRoomDataInfo> sceneList = GetAmusementSceneList();

			// add the list	
			for (int i = 0; i < sceneList.Count; i++)
			{
				m_TypeGrid.AddData(sceneList[i]);
			}

			// refresh grid
			m_TypeGrid.RefreshGrid();
		}
	}
    	
	List<VIPRoomDataInfo> GetAmusementSceneList()
	{
		List<VIPRoomDataInfo> sceneList = StaticData.VIPRoomMgr.GetAllWaitRoomSceneList();

		SortComparison<VIPRoomDataInfo> comparsion = new SortComparison<VIPRoomDataInfo>(new SortComparison<VIPRoomDataInfo>.CompareFunc[]
		{
			new SortComparison<VIPRoomDataInfo>.CompareFunc(this.CompareCreatable),
			new SortComparison<VIPRoomDataInfo>.CompareFunc(this.CompareVIP),
			new SortComparison<VIPRoomDataInfo>.CompareFunc(this.CompareTranform),
			new SortComparison<VIPRoomDataInfo>.CompareFunc(this.CompareSceneID)
		});
		
		sceneList.Sort(new Comparison<VIPRoomDataInfo>(comparsion.Compare));

		return sceneList;
	}

	int CompareCreatable(ref VIPRoomDataInfo a, ref VIPRoomDataInfo b)
	{
		// Each side maps to 1 when creatable. Returning b's value minus a's puts creatable scenes
		// first, e.g. a creatable and b not gives -1.
		int rvb = this.CanCreateRoom(a) ? 1 : 0;
		int rva = this.CanCreateRoom(b) ? 1 : 0;
		
		return rva - rvb;
	}

	int CompareVIP(ref VIPRoomDataInfo a, ref VIPRoomDataInfo b)
	{
		// Higher VIP rank sorts first: a at rank 2 and b at rank 5 give 5 - 2 = 3, placing a after
		// b.
		return b.m_vipRank - a.m_vipRank;
	}
	
	int CompareTranform(ref VIPRoomDataInfo a, ref VIPRoomDataInfo b)
	{
		int transb = StaticData.TransfomrInfoMgr.IsThemeWaitRoom(a.m_SceneID) ? 1 : 0;
		int transa = StaticData.TransfomrInfoMgr.IsThemeWaitRoom(b.m_SceneID) ? 1 : 0;

		return transa - transb;
	}

	int CompareSceneID(ref VIPRoomDataInfo a, ref VIPRoomDataInfo b)
	{
		return a.m_SceneID - b.m_SceneID;
	}

    bool CanCreateRoom(VIPRoomDataInfo data)
    {
		bool bret = true;

		if (StaticData.TransfomrInfoMgr.IsThemeWaitRoom(data.m_SceneID))
		{ // theme room
			// A theme room is creatable only while the theme check counts at least one CreateRoom
			// power. Its VIP rank is not checked, only logged as a config error.
			bret = m_themeCheck.GetHasPowerCount(EClothEffectPower.CreateRoom) > 0;

			if (data.m_vipRank > 0)
			{
				Debug.LogError("config error: VIP >0  && is transform room");
			}
		}
		else if (data.m_vipRank > 0)
        {
            // Same rule as the VIP badge: valid VIP and a level not below the rank. A scene with
            // rank 0 that is not a theme room is always creatable.
            bret = VIPData.Instance.VIPInfo.m_bValid && !(VIPData.Instance.VIPInfo.m_nLevel < data.m_vipRank);
        }

		return bret;
    }

	public void ClearTypeList() 
	{
		if (m_TypeGrid != null && m_DragPanel != null)
		{
			m_TypeGrid.ClearData();
			m_TypeGrid.RefreshGrid();
			m_DragPanel.ResetPosition();
		}
	}
}
