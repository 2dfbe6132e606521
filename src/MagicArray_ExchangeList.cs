/*
 * Wraps the overlapped grid of exchange pages with a loading state, where setting Loading shows or
 * hides the spinner and a blocking collider together. The first ReinitList builds the grid with
 * the given page count. Later calls rebuild it without using the argument, because m_bHasInit
 * stays set.
 */
using UnityEngine;

public class MagicArray_ExchangeList : MonoBehaviour
{

    [SerializeField]
    private UIOverlappedGrid m_OverLappedGrid;
    [SerializeField]
    private UISprite m_SpriteLoading;
    [SerializeField]
    private BoxCollider m_ColliderBlock;

    private bool m_bHasInit = false;

    private bool m_bIsLoading = false;
    public bool Loading
    {
        set
        {
            m_bIsLoading = value;

            m_SpriteLoading.gameObject.SetActive(m_bIsLoading);
            m_ColliderBlock.gameObject.SetActive(m_bIsLoading);           
        }
    }

    public bool HasInit
    {
        get { return m_bHasInit; }
        set { m_bHasInit = value; }
    }

    public void ReinitList(int page)
    {
        if (!m_bHasInit)
        {
            // Init Grid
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
        m_OverLappedGrid.RefreshCell();
    }
}
