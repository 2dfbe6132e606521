/*
 * Keeps the window and index it previews for, and a list of preview units waiting on a search.
 * ClearPreview empties that list but keeps the window and index.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Item;

/// <summary>
/// 魔法阵的奖励预览
/// </summary>
public class MagicArray_PreviewControl : MonoBehaviour
{
    private MagicArray_ControlWnd m_Wnd;
    private ushort m_nIndex;
    private List<MagicArray_PreviewUnit> m_SearchList = new List<MagicArray_PreviewUnit>();

    public void InitPreview(MagicArray_ControlWnd wnd, ushort index)
    {
        m_Wnd = wnd;
        m_nIndex = index;
    }

    public void ClearPreview()
    {
        m_SearchList.Clear();
    }

    public void RequestPreviewEquip(List<CItemInfo> itemInfoList)
    {
    }

    public void RequestSearch(MagicArray_PreviewUnit unit)
    {
        // A unit added twice is still listed only once, so one DestorySearch call removes it.
        if (!m_SearchList.Contains(unit))
        {
            m_SearchList.Add(unit);
        }
    }

    public void DestorySearch(MagicArray_PreviewUnit unit)
    {
        m_SearchList.Remove(unit);
    }
}
