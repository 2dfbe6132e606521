/*
 * Forwards a click on a mall category button to a registered handler and then to a public
 * callback, both receiving the category set in the inspector; either one is skipped when null.
 */
using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
///     UI商品分类项
/// </summary>
public class MallUICategoryItem : MonoBehaviour
{

    [SerializeField]
    private MallUICategory m_Type;

    /// <summary>
    /// Holds only the most recently registered handler, because a later RegistHandle call replaces
    /// it.
    /// </summary>
    private IOnMallUICategoryHandle m_Handle;
    public Callback<MallUICategory> m_OnClick;


    /// <summary>
    ///     注册MallUICategory改变响应
    /// </summary>
    /// <param name="handle"></param>
    public void RegistHandle(IOnMallUICategoryHandle handle)
    {
        m_Handle = handle;
    }

    /// <summary>
    ///     点击响应
    /// </summary>
    private void OnClick()
    {
        if (m_Handle != null)
        {
            m_Handle.OnMallUICategoryChange(m_Type);
        }

        if (m_OnClick != null)
        {
            m_OnClick(m_Type);
        }
    }
}
