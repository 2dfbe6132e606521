/*
 * Sort option button: a click reports the inspector-set sort type first to an interface handler,
 * then to a delegate callback. Each is registered through its own RegistHandle overload, and an
 * unset one is skipped.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Mall;
using UnityEngine;
/// <summary>
///     商城排序项
/// </summary>
public class SortTypeItem : MonoBehaviour
{
    [SerializeField]
    private SortType m_Type;

    private IOnSortHandle<SortType> m_Handle;


    private Callback<SortType> m_OnSortCB;

    /// <summary>
    ///     注册SortType改变响应
    /// </summary>
    /// <param name="handle"></param>
    public void RegistHandle(IOnSortHandle<SortType> handle)
    {
        m_Handle = handle;
    }

    /// <summary>
    /// The delegate is stored apart from the interface handler, so both can be set at once and both
    /// fire on each click, the interface first.
    /// </summary>
    public void RegistHandle(Callback<SortType> onSortCB)
    {
        m_OnSortCB = onSortCB;
    }

    /// <summary>
    ///     点击选项
    /// </summary>
    private void OnClick()
    {
        if (m_Handle != null)
        {
            m_Handle.OnSort(m_Type);
        }

        if (m_OnSortCB != null)
        {
            m_OnSortCB(m_Type);
        }
    }
}
