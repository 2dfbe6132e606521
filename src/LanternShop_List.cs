/// <summary>
/// Wraps the overlapped grid that pages through the lantern shop goods and shows a loading state
/// while a page waits for data. The first ReinitList call builds the grid at the given page and
/// sets HasInit; later calls, like RefreshCurrent, only re-initialize it. Setting Loading shows the
/// loading sprite together with a collider that blocks input; LanternShop_Unit sets it to true when
/// a page requests data and back to false when the page is filled or shown.
/// </summary>
public class LanternShop_List : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private UIOverlappedGrid m_OverLappedGrid;

    [UnityEngine.SerializeField]
    private UISprite m_SpriteLoading;

    [UnityEngine.SerializeField]
    private UnityEngine.BoxCollider m_ColliderBlock;

    private bool m_bHasInit = false;
    public bool HasInit { get { return m_bHasInit; } set { m_bHasInit = value; } }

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

    public void ReinitList(int page)
    {
        if (!m_bHasInit)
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
}
