/*
 * One page of the one-yuan reward list: it takes the page's item list, the same shape OneYuanPages
 * builds for each page, and feeds it to its nested grid, opening that grid at its first page.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.OneYuan;
using UnityEngine;

public class OneYuanPage : OverlappedItemBase
{
    private List<OneYuanItemData> Items
    { get; set; }

    [SerializeField]
    private OverlappedGrid pageGrid = null;

    #region OverlappedItemBase
    public override void InitItem(object data)
    {
        Items = data as List<OneYuanItemData>;
        if (Items == null)
        {
            return;
        }
        
        if (null != pageGrid)
        {
            pageGrid.RefreshGrid(Items, null);
            pageGrid.ShowPage(0);
        }
    }

    public override void RefreshItem()
    { 
    }

    public override void DestroyItem()
    { 
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
    }
    #endregion
}
