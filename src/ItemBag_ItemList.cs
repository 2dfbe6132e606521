/*
 * Wraps the overlapped grid of bag pages. The first ReinitList builds the grid with a page count,
 * and later calls only reinitialise it. The Loading setter shows or hides a spinner and a blocking
 * collider together, so input is held back while a page loads.
 */
using UnityEngine;

public class ItemBag_ItemList : MonoBehaviour
{

    [SerializeField]
    UIOverlappedGrid m_Grid;

    [SerializeField]
    UISprite         m_LoadingAni;

    [SerializeField]
    BoxCollider      m_LoadingBlock;

    [SerializeField]
    ArrangeAni m_ArrangeAni;

    /// <summary>
    /// Set on the first ReinitList, so later calls take the ReInitGrid path; it can also be set
    /// from outside.
    /// </summary>
    bool m_HasInit = false;

    bool m_Loading = false;

    public bool HasInit
    {
        get { return m_HasInit; }
        set { m_HasInit = value; }
    }

    public bool Loading
    {
        set 
        {
            m_Loading = value;
            m_LoadingAni.gameObject.SetActive(m_Loading);
            m_LoadingBlock.gameObject.SetActive(m_Loading);
        }
    }

    public ArrangeAni ArrangeAnimation
    {
        get { return m_ArrangeAni; }
    }


    public void ReinitList(int nPage)
    {
        if (!m_HasInit)
        {
            m_HasInit = true;
            m_Grid.InitGrid(nPage);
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
