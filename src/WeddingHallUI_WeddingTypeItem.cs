/*
 * Grid cell for one wedding room type. It loads the type's icon asynchronously and shows a loading
 * marker while it waits. It falls back to the default texture when loading fails or the cell is
 * hidden. The cell handlers take the drag panel from the attached data, reload only when the shown
 * info changes, and release the icon on hide.
 */
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic;
using PrideLor.Client.Loader;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Couple;


public class WeddingHallUI_WeddingTypeItem : MonoBehaviour
{
    public byte m_RoomType;
    public WeddingRoomSceneInfo m_RoomInfo;

    [SerializeField]
    private UITexture m_RoomIcon;
    [SerializeField]
    private GameObject m_LoadingTexture;
	[SerializeField]
	private Texture2D m_DefaultTex;

	// 拖动支持
	[SerializeField]
	private UIDragPanelContents m_DragContent;

    //纹理的加载开始
    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    //设置是哪种婚礼
    private void SetRoomType(WeddingRoomSceneInfo info)
    {
        m_RoomInfo = info;
        m_RoomType = info.m_nWeddingType;
        EnableLoadingTexture(true);
        IconLoader.LoadTextureAsync(info.m_strWeddingIcon, LoadIconFinish);
    }

	// 被添加到网格, 保存网格和面板
    void OnCellCreate(System.Collections.Generic.List<object> attachData)
    {
		// Index 1 is the drag panel, matching the order in which WeddingHallUI_WeddingTypeList
		// attaches its data.
		UIDraggablePanel panel = (UIDraggablePanel)attachData[1];

		m_DragContent.draggablePanel = panel;
    }


    void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

	// 显示
    void OnCellShow(object refreshData)
    {
		WeddingRoomSceneInfo info = (WeddingRoomSceneInfo)refreshData;
		if (info != null)
		{
			bool lReload = false;
			// Reloads only for a different info object or a changed type, so showing the same info
			// again keeps the loaded icon.
			if (m_RoomInfo == null || (ReferenceEquals(m_RoomInfo, info) == false) || (m_RoomType != info.m_nWeddingType))
			{
				lReload = true;
			}

			// 全部要重置
			if (lReload)
			{
				SetRoomType(info);
			}
		}
    }
	// 隐藏
	void OnCellHide()
	{
		// 释放
		if (m_RoomInfo != null)
		{
			// Released with the same callback it was loaded with.
			IconLoader.ReleaseTexture(m_RoomInfo.m_strWeddingIcon, LoadIconFinish);
			m_RoomInfo =null;
		}

		// 释放数据
		SetDefaultTexture();
	}

	/// <summary>
	///设置默认图标
	/// </summary>
	void SetDefaultTexture()
	{
		// 重置贴图
		m_RoomIcon.mainTexture = m_DefaultTex;
	}

	/// <summary>
	///加载图标结束
	/// </summary>
	/// <param name="strIcon">str icon.</param>
    void LoadIconFinish(string strIcon)
    {
		// A missing texture falls back to the default, and the loading marker is hidden in both
		// cases.
		Texture tex = IconLoader.GetTexture(strIcon);
		if (tex != null)
		{
			m_RoomIcon.mainTexture = tex;
		}
		else
		{
			// 载入默认图标
			SetDefaultTexture();
		}

        EnableLoadingTexture(false);
    }
}
