/*
 * Grid cell showing one wait-room scene type. When shown with a VIPRoomDataInfo, it stores the
 * scene, sets a VIP badge and loads the scene's icon asynchronously behind a loading indicator.
 * Hiding the cell releases the icon through the same callback it was loaded with and restores the
 * default texture.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data;
using PrideLor.Client.Data.VIP;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.ThemeCheck;

public class WaitRoomHall_typeItem : MonoBehaviour 
{
    [SerializeField]
    private UITexture m_RoomIcon = null;
    [SerializeField]
    private GameObject m_LoadingTexture = null;
    [SerializeField]
    private Texture2D m_DefaultTex = null;

    [SerializeField]
    private UIDragPanelContents m_DragContent = null;

    [SerializeField]
    private UISprite m_vipIcon = null;

    public int m_SceneID = 0;
    public VIPRoomDataInfo m_SceneInfo = null;	

	void EnableLoadingTexture(bool isEnable)
	{
		UIUtils.SetActive(m_LoadingTexture,isEnable);
	}

	void SetRoomType(VIPRoomDataInfo info)
    {
        if (info != null)
        {	
            m_SceneInfo = info;
            m_SceneID = info.m_SceneID;

            RefreshUI_VIP();

			EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(info.m_IconName, new Callback<string>(LoadIconFinish));
        }
    }

    void RefreshUI_VIP()
    {
        if (null == m_vipIcon || m_SceneInfo == null)
        {
            return;
        }
        m_vipIcon.gameObject.SetActive(m_SceneInfo.m_vipRank > 0);
        if (m_vipIcon.gameObject.activeSelf)
        {
            // The badge sprite depends on whether the player meets the scene's rank: valid VIP
            // with a level not below it. For example, rank 3 with level 3 or more passes true.
            m_vipIcon.spriteName = VIPData.GetVIPSpriteName(VIPData.Instance.VIPInfo.m_bValid && !(VIPData.Instance.VIPInfo.m_nLevel < m_SceneInfo.m_vipRank), (ushort)m_SceneInfo.m_vipRank);
        }        
    }

	void OnCellCreate(List<object> attachData)
	{
		// Index 1 is the draggable panel, matching the order in which WaitRoomHall_typeList passes
		// m_Control and m_DragPanel to AttachData.
		UIDraggablePanel panel = (UIDraggablePanel)attachData[1];
		if (null != m_DragContent)
		{
			m_DragContent.draggablePanel = panel;
		}
	}

    void OnCellShow(object refreshData) 
	{
		VIPRoomDataInfo info = (VIPRoomDataInfo)refreshData;
		if (info != null)
		{
			if (m_SceneInfo == null || m_SceneInfo != info || m_SceneID != (byte)info.m_SceneID)
			{	
				// 刷新时重新设置下类型
				SetRoomType(info);
			}
		}
	}

	void OnCellHide()
	{
		if (m_SceneInfo != null)
		{
			// Released with a callback on the same method the load used, before the scene is
			// forgotten.
			IconLoader.ReleaseTexture(m_SceneInfo.m_IconName, new Callback<string>(LoadIconFinish));
			m_SceneInfo= null;
		}

		SetDefaultTexture();
    }

    void SetDefaultTexture()
    {
        if (null != m_RoomIcon)
        {
            m_RoomIcon.mainTexture = m_DefaultTex;
        }
    }

	void LoadIconFinish(string strIcon)
	{
		// A missing texture falls back to the default; the loading indicator is hidden in both
		// cases.
		Texture texIcon = IconLoader.GetTexture(strIcon);
		if (null != texIcon)
		{
			if (m_RoomIcon != null)
			{
				m_RoomIcon.mainTexture = texIcon;
			}
		}
		else
		{
			SetDefaultTexture();
		}

		EnableLoadingTexture(false);
	}
}
