/*
 * Wraps the overlapped grid of the idol list together with a loading indicator. IsLoading toggles
 * the spinner sprite and the block collider together, and Awake hides both at start. ReinitList
 * builds the grid once and re-inits it afterwards, and RefreshData refreshes the cells.
 */
using UnityEngine;

public class StarShowSignUI_IdolList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_OverLappedGrid = null;
    [SerializeField]
    private UISprite m_LoadingSprite = null;
    [SerializeField]
    private BoxCollider m_LoadingBlock = null;

    /// <summary>
    /// Only the first ReinitList passes unitCount to InitGrid; later calls ignore it.
    /// </summary>
    private bool m_HasInit = false;


    public bool IsLoading 
    {
        set
        {
            if (m_LoadingSprite != null)
            {
                m_LoadingSprite.gameObject.SetActive(value);
            }

            if (m_LoadingBlock != null)
            {
                m_LoadingBlock.enabled = value;
            }
        } 
    }

    void Awake()
    {
        if (m_LoadingSprite != null)
        {
            m_LoadingSprite.gameObject.SetActive(false);
        }

        if (m_LoadingBlock != null)
        {
            m_LoadingBlock.gameObject.SetActive(false);
        }
    }

    public void ReinitList(int unitCount)
    {
        if (!m_HasInit)
        {
            m_HasInit = true;
            m_OverLappedGrid.InitGrid(unitCount);
        }
        else
        {
            m_OverLappedGrid.ReInitGrid();
        }
    }

    public void RefreshData()
    {
        if (m_OverLappedGrid != null)
        {
            m_OverLappedGrid.RefreshCell();
        }
    }
}
