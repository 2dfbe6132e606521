/*
 * Wraps the overlapped grid that pages through the shop exchange list and owns its loading
 * overlay. The first ReinitList call initialises the grid at a given page; every later call, and
 * RefreshCurrent, re-initialises it in place. Setting Loading shows or hides a loading sprite and
 * a blocking collider together.
 */
using UnityEngine;

public class DanceGroup_ShopExchangeList : MonoBehaviour
{
    #region inspector

    [SerializeField]
    UIOverlappedGrid    m_OverLappedGrid;
    [SerializeField]
    UISprite            m_SpriteLoading;
    [SerializeField]
    BoxCollider         m_ColliderBlock;

    #endregion

    bool m_bHasInit = false;
    bool m_bIsLoading = false;

    #region Properties

    /// <summary>
    /// Settable from outside, so resetting it to false makes the next ReinitList run a full
    /// InitGrid again.
    /// </summary>
    public bool HasInit
    {
        get
        {
            return m_bHasInit;
        }

        set
        {
            m_bHasInit = value;
        }
    }

    /// <summary>
    /// The same flag drives both the spinner and the collider, which covers the list while data is
    /// pending.
    /// </summary>
    public bool Loading
    {
        set
        {
            m_bIsLoading = value;
            m_SpriteLoading.gameObject.SetActive(m_bIsLoading);
            m_ColliderBlock.gameObject.SetActive(m_bIsLoading);
        }
    }

    #endregion

    #region pubilc methods

    /// <summary>
    /// 根据当前页面重置列表Grid
    /// </summary>
    /// <param name="page"></param>
    public void ReinitList(int page)
    {
        // The page argument is used only on the first call; later calls ignore it.
        if(!m_bHasInit)
        {
            m_bHasInit = true;
            m_OverLappedGrid.InitGrid(page);
        }
        else
        {
            m_OverLappedGrid.ReInitGrid();
        }
    }

    public void ShowList()
    {
        m_OverLappedGrid.ShowGrid();
    }

    public void RefreshCurrent()
    {
        m_OverLappedGrid.ReInitGrid();
    }
    #endregion
}
