/*
 * Wraps the overlapped ring grid with a loading sprite and a blocking collider. ReinitList builds
 * the grid on its first call and re-initialises it afterwards. Setting Loading shows or hides the
 * sprite and the blocker together, so input is blocked while a page loads.
 */
using UnityEngine;

public class PersonalBoard_WeddingRingList : MonoBehaviour
{
    #region Variable

    [SerializeField]
    UIOverlappedGrid m_GridRing = null;
    [SerializeField]
    UISprite m_SpriteLoading = null;
    [SerializeField]
    BoxCollider m_ColliderBlock = null;

    bool m_bHasInit = false;
    bool m_bIsLoading = false;

    #endregion

    #region Function

    public bool HasInit
    {
        get { return m_bHasInit; }
        set { m_bHasInit = value; }
    }

    /// <summary>
    /// Loading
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

    /// <summary>
    /// The argument is the cell count given to InitGrid and is ignored after the first call.
    /// </summary>
    public void ReinitList(int page)
    {
        if (!m_bHasInit)
        {
            m_bHasInit = true;
            m_GridRing.InitGrid(page);
        }
        else
        {
            m_GridRing.ReInitGrid();
        }
    }

    public void ShowList()
    {
        m_GridRing.ShowGrid();
    }

    public void RefreshCurrent()
    {
        m_GridRing.RefreshCell();
    }

    #endregion
}
