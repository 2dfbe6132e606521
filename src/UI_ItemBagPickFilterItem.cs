using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
///     Item Bag Pick Filter Item
/// </summary>
public class UI_ItemBagPickFilterItem : MonoBehaviour
{
    [SerializeField]
    private ItemBagFilter m_Filter;
    /// <summary>
    /// Mirrors the last value passed to Show, so callers can read it without querying the
    /// GameObject.
    /// </summary>
    private bool m_IsShow;

    private IItemBagFilterHandler m_Handler;

    public ItemBagFilter Filter
    {
        get { return m_Filter; }
    }

    public bool IsShow
    {
        get { return m_IsShow; }
    }

    /// <summary>
    ///     Init UI Handler
    /// </summary>
    /// <param name="handler">UI Handler.</param>
    public void InitHandler(IItemBagFilterHandler handler)
    {
        m_Handler = handler;
    }

    #region UI Event

    /// <summary>
    ///     点击删选按钮
    /// </summary>
    public void OnClick()
    {
        // Nothing happens on click until InitHandler has been called with a handler.
        if (m_Handler != null)
        {
            m_Handler.OnClickFilter(m_Filter);
        }
    }

    #endregion

    #region Public Methdos

    /// <summary>
    ///     Show item.
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    public void Show(bool active)
    {
        m_IsShow = active;
        // Hiding deactivates the whole GameObject, which also stops it receiving clicks.
        gameObject.SetActive(active);
    }

    #endregion
}
