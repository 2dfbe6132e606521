using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;

using UnityEngine;

/// <summary>
///简单物品自己的图标（不做状态管理和逻辑处理，可直接拿去用）
/// </summary>
[System.Serializable]
public class SimpleItemIcon
{
	[SerializeField] private UITexture	m_TexIcon;			/// <summary> 图标 </summary>
    [SerializeField] private UILabel m_LblItemName;       /// <summary> 道具名称 </summary>
    [SerializeField] private Texture2D m_DefaultTexture;
	[SerializeField] private GameObject m_Loading;					/// <summary> 加载中 </summary>

	private string	m_strIconName;					/// <summary> 图标名称 </summary>
	#region 方法
	/// <summary>
	///加载道具图标
	/// </summary>
	/// <param name="itemID">道具id.</param>
	public void LoadIcon(uint itemID)
	{
		CItemInfo lItemInfo = ItemDataMgr.GetByID(itemID);

		// 资源信息
		if (lItemInfo != null )
		{
			LoadIcon(lItemInfo.m_strIcon);
            if (m_LblItemName != null)
                m_LblItemName.text = lItemInfo.m_strName;
		}
	}

	/// <summary>
	///加载Icon
	/// </summary>
	/// <param name="iconName">图标名称.</param>
	public void LoadIcon(string iconName)
	{
        // With an empty name nothing is requested, so the loading marker stays on and the old icon
        // remains.
        m_strIconName = iconName;
        EnableLoadingTexture(true);

        if(string.IsNullOrEmpty(iconName) == false)
            IconLoader.LoadTextureAsync(m_strIconName, OnLoadIconFinished);
	}

	/// <summary>
	///释放图标
	/// </summary>
	public void ReleaseIcon()
	{
        // Releases only the most recent icon name; an earlier name that was replaced is not
        // released here.
        if (string.IsNullOrEmpty(m_strIconName) == false)
		    IconLoader.ReleaseTexture(m_strIconName, OnLoadIconFinished);
	}

	/// <summary>
	///开启加载状态  
	/// </summary>
	private void EnableLoadingTexture(bool isEnable) 
	{
		UIUtils.SetActive(m_Loading, isEnable);
	}

	/// <summary>
	///加载Icon结束
	/// </summary>
	/// <param name="iconName">icon name.</param>
	private void OnLoadIconFinished(string iconName)
	{
		Texture tex = IconLoader.GetTexture(iconName);
		if (tex != null)
		{
			if (m_TexIcon != null)
			{
				//纹理赋值
				m_TexIcon.mainTexture = tex;
				// 缩放长宽
				m_TexIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(tex);
			}
		}
		else
		{
			Debug.LogError("SimpleItemIcon LoadIcon,There is no texture : "+ iconName);
		}

		// 加载结束
        EnableLoadingTexture(false);
	}	
	#endregion
}
