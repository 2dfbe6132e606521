/*
 * Wraps an overlapped grid of lobby rooms with a loading indicator. Setting Loading to false arms
 * a 30-second countdown, which Update turns into one RefreshCurrent call.
 */
using UnityEngine;

public class LobbyUI_DRoomList : MonoBehaviour 
{
    #region variable
    [SerializeField]
    UIOverlappedGrid    m_RoomGrid = null;

    [SerializeField]
    UISprite            m_LoadingAni = null;

    [SerializeField]
    BoxCollider         m_LoadingBlock = null;

    bool                m_bHasInit = false;

    bool                m_bLoading = false;

    float               m_RefreshTime = 0.0f;
    #endregion

    #region accessor
    public bool HasInit
    {
        get { return m_bHasInit; }
        set { m_bHasInit = value; }
    }

    /// <summary>
    /// Write-only. True shows the animation and the input-blocking collider; false hides them and
    /// restarts the countdown, for example after each finished load.
    /// </summary>
    public bool Loading
    {
        set
        {
            m_bLoading = value;
            if (false == m_bLoading)
            {
                m_RefreshTime = 30.0f;
            }

            m_LoadingAni.gameObject.SetActive(m_bLoading);
            m_LoadingBlock.gameObject.SetActive(m_bLoading);
        }
    }
    #endregion

    #region unit func
    void Update()
    {        
        // The countdown stops at or below zero after firing once, and only a new Loading = false
        // restarts it.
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
        m_bHasInit = true;
        m_RoomGrid.InitGrid(nPage);
    }

    public void ShowList()
    {
        m_RoomGrid.ShowGrid();
    }

    public void RefreshCurrent()
    {

        m_RoomGrid.RefreshCell();
    }
    #endregion
}
