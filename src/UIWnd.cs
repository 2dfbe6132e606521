using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// The base of every window that UIMgr shows, hides and closes. A window is known to UIMgr from
/// its Awake on, by its UIID, until it is destroyed.
/// </summary>
public abstract class UIWnd : NetMonoBehaviour
{
    private UIFlag m_PreWndID = UIFlag.none;
    private bool m_ReadyShow;
    private object m_ShowData;

    #region Proprety

    public abstract UIFlag UIID { get; }

    public virtual UIType UIWndType
    {
        get { return UIType.Normal; }
    }

    /// <summary>
    /// The window that closing this one returns to; none returns to the main window.
    /// </summary>
    public UIFlag PreWndID
    {
        get { return m_PreWndID; }
        set { m_PreWndID = value; }
    }

    /// <summary>
    /// Cleared as the window is shown; the window sets it when it has everything it needs, and an
    /// asynchronous show waits for it.
    /// </summary>
    public bool ReadyShow
    {
        get { return m_ReadyShow; }
        set { m_ReadyShow = value; }
    }

    /// <summary>
    /// The extra data the window was last shown with, kept while it is refreshed.
    /// </summary>
    public object ShowData
    {
        get { return m_ShowData; }
        set { m_ShowData = value; }
    }
    #endregion

    protected virtual void Awake()
    {
        UIMgr.AddUIWnd(this);
    }

    protected override void OnDestroy()
    {
        UIMgr.RemoveUIWnd(this);
        base.OnDestroy();
    }

    public virtual void OnShowWnd(WndData wndData)
    {
        ReadyShow = true;
    }

    public virtual void OnHideWnd()
    {
    }

    /// <summary>
    /// Called instead of OnShowWnd when the window comes back, keeping the data it was shown with.
    /// </summary>
    public virtual void OnRefreshWnd()
    {
        ReadyShow = true;
    }
}
