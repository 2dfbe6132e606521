/*
 * Wraps the paged grid for limited-edition pages. It shows a spinner and blocking collider while a
 * request is pending. After loading ends in state 2, a 30-second timer refreshes the current page.
 */
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.Mall;
using UnityEngine;

public class MallSpecialUI_LimitedEditionList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_LimitedEditionGrid;

	[SerializeField]
	private UISprite m_LoadingAni;

	[SerializeField]
	private BoxCollider m_LoadingBlock;

    private bool m_HasInit;

    public bool HasInit
    {
        get
        {
            return m_HasInit;
        }
        set
        {
            m_HasInit = value;
        }
    }

    private bool m_Loading;

	/// <summary>
	/// Countdown in seconds. A value of 0 or less means auto-refresh is off.
	/// </summary>
	private float m_RefreshTime = 30f;

	/// <summary>
	/// Setting false starts a 30-second countdown in state 2 and stops it in any other state.
	/// Setting true always stops it. Either way the spinner and collider follow the flag.
	/// </summary>
	public bool Loading
	{
		set
		{
			m_Loading = value;
			if (!m_Loading)
			{
                if (MallSpecialData.m_LimitedEditionState == 2)
                {
                    m_RefreshTime = 30f;
                }
                else
                {
                    m_RefreshTime = 0.0f;
                }			
			}
			else
			{
				m_RefreshTime = 0.0f;
			}
			
			m_LoadingAni.gameObject.SetActive(m_Loading);
			m_LoadingBlock.gameObject.SetActive(m_Loading);
		}
	}

	/// <summary>
	/// Fires RefreshCurrent once when the countdown crosses zero. The timer is restarted only when
	/// Loading is later set to false.
	/// </summary>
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

    //初始化滚动框架        
    public void ReinitList(int nPage)
    {
        // Only the first call passes nPage to InitGrid. Later calls use ReInitGrid and ignore the
        // page.
        if (!m_HasInit)
        {
			m_HasInit = true;
            m_LimitedEditionGrid.InitGrid(nPage);
        }
        else
        {
            m_LimitedEditionGrid.ReInitGrid();
        }
    }

    public void ShowList()
    {
        m_LimitedEditionGrid.ShowGrid();
    }

	public void RefreshCurrent()
	{
		m_LimitedEditionGrid.RefreshCell();
	}
}
