/*
 * Hosts the item-bag picker window. When shown with an ItemBagPickParam, it activates the helper
 * managers that match the calling UI and wires the matching helper's selection handler into the
 * grid. It then fills the grid over several frames before marking the window ready. Hiding stops
 * any fill in progress, hides the grid and destroys every helper manager, so the next show builds
 * them again.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using UnityEngine;

public class ItemBagPickCtrl : UIWnd
{
    [SerializeField]
    private UIItemBagPickGrid_ItemCtrl m_ItemBagGrid;

    [SerializeField]
    private ItemBagPickOtherMgr[] m_Other;

    [SerializeField]
    private GameObject m_GoSaveBtn;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_itembagpick;
        }
    }

    public UIItemBagPickGrid_ItemCtrl ItemCtrl
    {
        get
        {
            return m_ItemBagGrid;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (null != wndData)
        {
            if (null != wndData.ExData)
            {
                // Started by name so that StopCoroutine("Init") in OnHideWnd can cancel a fill
                // that is still running.
                StartCoroutine("Init", wndData.ExData);
            }
        }
    }

    public override void OnHideWnd()
    {
        StopCoroutine("Init");
        m_ItemBagGrid.HideGrid();
        if (null != m_Other)
        {
            ItemBagPickOtherMgr mgr = null;
            for (int i = 0; i < m_Other.Length; ++i)
            {
                mgr = m_Other[i];
                if (null != mgr)
                {
                    mgr.Destroy();
                }
            }
        }
    }

    IEnumerator Init(object obj)
    {
        ItemBagPickParam param = obj as ItemBagPickParam;
        if (null != param)
        {
            ItemBagPickOtherMgr other = BuildOther(param.m_UIFrom, param.m_OtherData);
            // The save button is hidden only when the picker was opened from ui_lwstar.
            UIUtils.SetActive(m_GoSaveBtn, UIFlag.ui_lwstar != param.m_UIFrom);
            Callback cb = null;
            if (null != other && null != other.OtherBase)
            {
                cb = other.OtherBase.OnSelectItem;
            }
            IEnumerator itor = m_ItemBagGrid.InitPickGrid(param, cb);
            // The grid's iterator is stepped by hand, one step per frame, and whatever it yields
            // is discarded, so no yielded value gets its own wait.
            while (itor.MoveNext())
            {
                yield return null;
            }
            // Set only after the grid iterator is exhausted; a param that is not an
            // ItemBagPickParam leaves it untouched.
            ReadyShow = true;
        }
    }

    private ItemBagPickOtherMgr BuildOther(UIFlag uiFrom, object data)
    {
        ItemBagPickOtherMgr mgr = null;
        ItemBagPickOtherMgr curMgr = null;
        if (null != m_Other)
        {
            for (int i = 0; i < m_Other.Length; ++i)
            {
                mgr = m_Other[i];
                if (null != mgr)
                {
                    // Every matching manager is shown, but only the last match is returned, so
                    // only its OnSelectItem reaches the grid.
                    if (mgr.IsCurUI(uiFrom))
                    {
                        mgr.Show(data, this);
                        curMgr = mgr;
                    }
                }
            }
        }
        return curMgr;
    }

    void OnClickReturn()
    {
        UIMgr.CloseUI(this);
        Messenger.Broadcast("STARSHOWGUIDE_CLOSEITEMBAGPICK");
    }
}
