/*
 * Splits the offer's item list into pages of six and feeds them to a paged grid.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.OneYuan;
using UnityEngine;

public class OneYuanPages : MonoBehaviour
{
    [SerializeField]
    private OverlappedGrid pageGrid = null;
    public List<OneYuanItemData> Pages
    { get; set; }

    public void Refresh()
    {
        if (Pages == null)
        {
            return;
        }

        List<List<OneYuanItemData>> list = new List<List<OneYuanItemData>>();

        List<OneYuanItemData> items = Pages;
        // Ceiling division by six; e.g. 14 items give 3 pages, but the break below stops after the
        // first page, so the grid gets one page holding items 0 to 5.
        int pageCount = (items.Count + 5) / 6;
        for (int pageIndex = 0; pageIndex < pageCount; pageIndex++)
        {
            if (pageIndex >= 1)
            {
                break;
            }
            list.Add(new List<OneYuanItemData>());
            for (int i = 0; i < 6; i++)
            {
                if (pageIndex * 6 + i >= items.Count)
                {
                    break;
                }
                list[pageIndex].Add(items[pageIndex * 6 + i]);
            }
        }

        if (null != pageGrid)
        {
            pageGrid.RefreshGrid(list, null);
            pageGrid.ShowPage(0);
        }
    }
}
