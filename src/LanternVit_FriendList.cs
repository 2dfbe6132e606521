/*
 * Wraps the UIOverlappedGrid of Vit friend pages. It exposes a switch for the loading animation
 * and the LanternVit_FriendGrid that page cells use to request their friends.
 */
using UnityEngine;

public class LanternVit_FriendList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_Grid = null;
    [SerializeField]
    private GameObject m_LoadingAni = null;
    [SerializeField]
    private LanternVit_FriendGrid m_VitFriendGrid = null;

    public bool IsLoading { set { m_LoadingAni.SetActive(value); } }
    public LanternVit_FriendGrid VitFriendGrid { get { return m_VitFriendGrid; } }

    private bool m_HasInit = false;

    public void ReinitList(int nPage)
    {
        // The first call builds the grid with nPage. Every later call only re-initialises it and
        // ignores nPage.
        if (m_HasInit == false)
        {
            m_Grid.InitGrid(nPage);
            m_HasInit = true;
        }
        else
        {
            m_Grid.ReInitGrid();
        }
    }

    public void ShowList()
    {
        m_Grid.ShowGrid();
    }

    public void RefreshCurrent()
    {
        m_Grid.RefreshCell();
    }
}
