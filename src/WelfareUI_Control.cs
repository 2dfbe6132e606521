/*
 * Showing and refreshing both rebuild the list through InitWelfareList, before the base window
 * handling. The item cache is made once and reused on each build; each welfare kind in enum order
 * is looked up through WalfareFactory, and only those that exist and are open get an item.
 */
using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// The welfare window: the welfare of each kind that is on, in the kinds' order, each opening its
/// own window; coming back refreshes the red points.
/// </summary>
public class WelfareUI_Control : UIWnd
{
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private GameObject m_ItemPrefab;

    private DragpanelItemCache<WelfareUI_Item> m_ItemCache;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_welfare; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        InitWelfareList();
        base.OnShowWnd(wndData);
    }

    public override void OnRefreshWnd()
    {
        InitWelfareList();
        base.OnRefreshWnd();
    }

    private void InitWelfareList()
    {
        // The cache is built on the first show, so the prefab and grid must be set by then.
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<WelfareUI_Item>(m_ItemPrefab, m_Grid);
        }
        m_ItemCache.ResetCache();
        // Kinds run from Checkin up to Max, with Max left out; any kind before Checkin is never
        // listed.
        for (EWelfareType i = EWelfareType.Checkin; i < EWelfareType.Max; i++)
        {
            IWelfare welfare = WalfareFactory.GetWalfareByType(i);
            // A kind with no welfare, or one that is not open, takes no item.
            if (welfare != null && welfare.IsOpening())
            {
                WelfareUI_Item item = m_ItemCache.OccupyItem();
                if (item != null)
                {
                    // Each item's object is named after its kind.
                    item.gameObject.name = i.ToString();
                    item.InitWelfareItem(welfare);
                }
            }
        }
    }

    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
}
