/*
 * The same pattern for the top preview list: the first InitOverLappedGrid call runs InitGrid, and
 * every later call runs ReInitGrid. The Loading setter toggles the spinner and the collider object
 * together. Unlike the other list, the init flag can't be reset from outside.
 */
using UnityEngine;

/// <summary>
/// 魔法阵 预览列表(顶部)
/// </summary>
public class MagicArray_PreviewListTop : MonoBehaviour
{
	#region UI variables
	[SerializeField]
	private UIOverlappedGrid m_OverLappedGrid;
	[SerializeField]
	private UISprite m_SpriteLoading;
	[SerializeField]
	private BoxCollider m_BoxCollider;
	#endregion

	#region Logic variables
	private bool m_IsInit;
	private bool m_IsLoading;
	public bool Loading
	{
		set
		{
			m_IsLoading = value;

			m_SpriteLoading.gameObject.SetActive(m_IsLoading);
			m_BoxCollider.gameObject.SetActive(m_IsLoading);
		}
	}
	#endregion

	#region Public interfaces

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="pageCount"></param>
	public void InitOverLappedGrid(int pageCount)
	{
		if (!m_IsInit)
		{
			m_IsInit = true;
			m_OverLappedGrid.InitGrid(pageCount);
		}
		else
		{
			// Later calls ignore pageCount.
			m_OverLappedGrid.ReInitGrid();
		}
	}

	/// <summary>
	/// 刷新当前列
	/// </summary>
	public void RefreshCurrent()
	{
		m_OverLappedGrid.RefreshCell();
	}

	/// <summary>
	/// 下一页
	/// </summary>
	public void ShowNext()
	{
		m_OverLappedGrid.ShowNext();
	}

	/// <summary>
	/// 上一页
	/// </summary>
	public void ShowPrevious()
	{
		m_OverLappedGrid.ShowPreviouse();
	}
	#endregion
}
