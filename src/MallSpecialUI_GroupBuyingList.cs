/*
 * Wraps the overlapped grid of group-buying pages. The Loading setter shows a spinner and a
 * blocking collider while a page loads, and it also arms or clears a 30-second timer. Update
 * counts that timer down and refreshes the current page when it runs out.
 */
using UnityEngine;

public class MallSpecialUI_GroupBuyingList : MonoBehaviour
{
	[SerializeField] private UIOverlappedGrid   m_GroupBuyingGrid;
	[SerializeField] private UISprite           m_LoadingAni;
	[SerializeField] private BoxCollider        m_LoadingBlock;

	private bool	m_HasInit;
	private bool    m_Loading;

    /// <summary>
    /// Starts at 30, so a refresh fires 30 s after enabling even if Loading is never set.
    /// </summary>
    private float   m_RefreshTime = 30.0f;
	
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

            if (!m_Loading && PrideLor.Client.Logic.Mall.MallSpecialData.m_GroupBuyingState == ((int)PrideLor.Client.Network.Mall.MallGroupBuyingState.ONSALE))
            {
                // The timer re-arms only when loading ends during ONSALE. Any other case sets it
                // to 0, which stops Update from counting.
                m_RefreshTime = 30.0f;
            }
            else
            {
                m_RefreshTime = 0.0f;
            }

			m_LoadingAni.gameObject.SetActive(m_Loading);
            m_LoadingBlock.gameObject.SetActive(m_Loading);
		}
	}
	
	void Update()
	{
        if (m_RefreshTime > 0.0f)
        {
            m_RefreshTime -= Time.deltaTime;
            if (m_RefreshTime <= 0.0f)
            {
                RefreshCurrent();
            }
        } 
	}

	public void ReinitList(int nPage)
	{
		// The first call builds the grid with nPage pages, and later calls reinitialise it until
		// HasInit is set false from outside.
		if (!m_HasInit)
		{
			m_HasInit = true;
			m_GroupBuyingGrid.InitGrid(nPage); 
		}
		else
		{
			m_GroupBuyingGrid.ReInitGrid();
		}
	}

	public void ShowList()
	{
		m_GroupBuyingGrid.ShowGrid();
	}
	
	public void RefreshCurrent()
	{
		m_GroupBuyingGrid.RefreshCell();
	}
}
