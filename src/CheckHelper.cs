/*
 * Tracks which items of a shown list are checked, keeping checked and unchecked items in two lists
 * that each change moves items between. ShowList resets the unchecked list from the given items,
 * and SetChecked moves items across. Both then call CheckAll, which fires the registered callback
 * only when the all-checked state flips.
 */
using System.Collections.Generic;
using System;

using PrideLor.Client.Common;

/// <summary>
/// 勾选助手
/// </summary>
/// <typeparam name="T">T可以字符串类型，或者实现IComparable的类</typeparam>
public class CheckHelper<T>
{
    

    // 选中的
    List<T> m_CheckedList;
    // 未选中的
    List<T> m_UnCheckedList;

    // 回调
    Callback<bool> m_OnAllCheckChange;
    // 是否全选
    bool m_IsCheckAll;

    public int CheckedCount
    {
        get
        {
            return m_CheckedList != null ? m_CheckedList.Count : 0;
        }
    }
    /// <summary>
    /// 列表
    /// </summary>
    public List<T> ShowList
    {
        set
        {
            if (m_UnCheckedList == null)
                m_UnCheckedList = new List<T>();
            else
                m_UnCheckedList.Clear();

            if (value != null)
                m_UnCheckedList.AddRange(value);

            // Items already checked stay checked and are kept out of the unchecked list, even when
            // the new list lacks them. For example, showing a, b, c with b checked leaves a and c
            // unchecked.
            if (m_CheckedList != null)
                m_UnCheckedList.RemoveAll((t) => { return m_CheckedList.Contains(t); });

            CheckAll();
        }
    }

    /// <summary>
    /// 监听全选改变回调
    /// </summary>
    /// <param name="onAllCheckChange"></param>
    public void RegestAllCheckChange(Callback<bool> onAllCheckChange)
    {
        m_OnAllCheckChange += onAllCheckChange;
    }

    public void UnRegestAllCheckChange(Callback<bool> onAllCheckChange)
    {
        m_OnAllCheckChange -= onAllCheckChange;
    }

    public bool IsChecked(T t)
    {
        return m_CheckedList != null ? m_CheckedList.Contains(t) : false;
    }

    public void SetChecked(List<T> arr , bool check)
    {
        if(arr != null)
        {
            arr.ForEach((t) => { HandleSingleChange(t,check); });
        }
        CheckAll();
    }

    public void SetChecked(T t , bool check)
    {
        HandleSingleChange(t, check);
        CheckAll();
    }

    /// <summary>
    /// Both lists are emptied but CheckAll is not run, so m_IsCheckAll and listeners keep the last
    /// state until the next ShowList or SetChecked call.
    /// </summary>
    public void ClearData()
    {
        if(m_CheckedList != null)
        {
            m_CheckedList.Clear();
        }
        if(m_UnCheckedList != null)
        {
            m_UnCheckedList.Clear();
        }
    }

    public List<U> ConvertAll<U>(Converter<T, U> cbr)
    {
        // Returns null rather than an empty list when nothing has ever been checked.
        return m_CheckedList != null ? m_CheckedList.ConvertAll(cbr) : null;
    }

    /// <summary>
    /// Moves one item between the lists without duplicates. When unchecking before any ShowList
    /// call, the unchecked list is still null, so the item is not recorded there.
    /// </summary>
    void HandleSingleChange(T t, bool check)
    {
        if (check)
        {
            if (m_CheckedList == null)
            {
                m_CheckedList = new List<T>();
            }
            if (!m_CheckedList.Contains(t))
            {
                m_CheckedList.Add(t);
            }
            if(m_UnCheckedList != null && m_UnCheckedList.Contains(t))
            {
                m_UnCheckedList.Remove(t);
            }
        }
        else
        {
            if(m_CheckedList != null && m_CheckedList.Contains(t))
            {
                m_CheckedList.Remove(t);
            }
            if(m_UnCheckedList != null)
            {
                if(!m_UnCheckedList.Contains(t))
                {
                    m_UnCheckedList.Add(t);
                }
            }
        }
    }
    /// <summary>
    /// 重选全选
    /// </summary>
    void CheckAll()
    {
        // All-checked means the unchecked list exists and is empty; a null list maps to -1 and
        // counts as not all checked. Checking a and c after the ShowList example empties the list
        // and fires the callback with true.
        bool isCheckAll = (m_UnCheckedList != null ? m_UnCheckedList.Count : -1) == 0;
        if (m_IsCheckAll != isCheckAll)
        {
            m_IsCheckAll = isCheckAll;
            if (m_OnAllCheckChange != null)
            {
                m_OnAllCheckChange(m_IsCheckAll);
            }
        }
    }
}
