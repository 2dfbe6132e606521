/*
 * Wraps an overlapped grid of preview pages together with a loading sprite and a blocking
 * collider. The first ReinitList call runs InitGrid with the given page, and later calls only run
 * ReInitGrid. Setting HasInit back to false forces the next call to do a full InitGrid again.
 */
using UnityEngine;

/// <summary>
/// 魔法阵 创意工坊 预览列表
/// </summary>
public class MagicArray_PreviewList : MonoBehaviour
{
	#region UI variables
	[SerializeField]
	private UIOverlappedGrid m_OverLappedGrid;
	[SerializeField]
	private UISprite m_SpriteLoading;
	[SerializeField]
	private BoxCollider m_ColliderBlock;
	#endregion

	#region Logic variables
	private bool m_bHasInit;
	private bool m_bIsLoading;
	public bool HasInit
	{
		get { return m_bHasInit; }
		set { m_bHasInit = value; }
	}
	public bool IsLoading
	{
		set
		{
			m_bIsLoading = value;

			// The spinner and the collider object are always switched on and off together with the
			// loading flag.
			m_SpriteLoading.gameObject.SetActive(m_bIsLoading);
			m_ColliderBlock.gameObject.SetActive(m_bIsLoading);
		}
	}
	#endregion

	#region Public interface
	/// <summary>
	/// 通过page数刷新列表
	/// </summary>
	/// <param name="page">[pre,current,next]</param>
	public void ReinitList(int page)
	{
		if (!m_bHasInit)
		{
			m_bHasInit = true;
			m_OverLappedGrid.InitGrid(page);
		}
		else
		{
			// Once the grid is initialised, the page argument is ignored.
			m_OverLappedGrid.ReInitGrid();
		}
	}

	/// <summary>
	/// 显示整列
	/// </summary>
	public void ShowList()
	{
		m_OverLappedGrid.ShowGrid();
	}

	/// <summary>
	/// 刷新当前列
	/// </summary>
	public void RefreshCurrent()
	{
		m_OverLappedGrid.RefreshCell();
	}

	/// <summary>
	/// 上一页
	/// </summary>
	public void ShowPrevious()
	{
		m_OverLappedGrid.ShowPreviouse();
	}

	/// <summary>
	/// 下一页
	/// </summary>
	public void ShowNext()
	{
		m_OverLappedGrid.ShowNext();
	}
	#endregion
}
