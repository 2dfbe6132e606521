/*
 * Tip window for one item, opened with an ItemTipsWndData as the window's extra data. The item is
 * looked up by ID, and its m_strAnimation decides which of two panels is shown: the path panel
 * when it contains the marker j:, otherwise the normal panel. The path panel's jump callback is
 * set in Start, and it closes this window before running the jump.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;

public class ItemTips_control : UIWnd {
    [SerializeField]
    private ItemTips_hasPath m_itemHasPath;

    [SerializeField]
    private ItemTips_normal m_itemNormal;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_itemtip;
        }
    }

    void Start()
    {
        if (null != m_itemHasPath)
        {
            m_itemHasPath.JumpAction = JumpToTarget;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (null != wndData && null != wndData.ExData)
        {
            // The tip content is filled before base.OnShowWnd runs; extra data of another type
            // arrives as null and only logs an error.
            InitUI(wndData.ExData as ItemTipsWndData);
        }
        base.OnShowWnd(wndData);
    }

    private void InitUI(ItemTipsWndData data)
    {
        if (null != data)
        {
            CItemInfo info = ItemDataMgr.GetByID(data.m_itemID);
            if (null == info)
            {
                Debug.LogError("tip window iteminfo is null");
                return;
            }

            bool hasjump = true;

            if(info == null || string.IsNullOrEmpty(info.m_strAnimation) || info.m_strAnimation.IndexOf("j:") == -1)
            {
                hasjump = false;
            }

            // The two panels are toggled opposite each other, and only the active one is filled
            // below.
            UIUtils.SetActive<ItemTips_hasPath>(m_itemHasPath, hasjump);
            UIUtils.SetActive<ItemTips_normal>(m_itemNormal, !hasjump);

            if (null != m_itemNormal && m_itemNormal.gameObject.activeSelf)
            {
                m_itemNormal.ItemInfo = info;
                m_itemNormal.RefreshUI();
            }
            if (null != m_itemHasPath && m_itemHasPath.gameObject.activeSelf)
            {
                // Besides the item, the path panel gets the previous window ID and the windows
                // listed in m_closeUI.
                m_itemHasPath.ItemInfo = info;
                m_itemHasPath.PreWnd = PreWndID;
                m_itemHasPath.CloseUIArray = data.m_closeUI;
                 m_itemHasPath.RefreshUI();
            }
        }
        else
        {
            Debug.LogError("ItemTips_control wnd ,param is error");
        }
    }

    void JumpToTarget(ItemTips_jump jump)
    {
        if(null != jump)
        {
            // This window closes before the jump runs; a non-empty key returned by the jump is
            // shown in an OK tips box.
            CloseUI();
            string tip = jump.Jump();
            if (!string.IsNullOrEmpty(tip))
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(tip), null);
            }
        }
    }

    void OnClose()
    {
        CloseUI();
    }

    void CloseUI()
    {
        UIMgr.CloseUI(this);
    }
}

/// <summary>
/// Window data for the tip: the item ID to look up, and the UI flags handed to the path panel as
/// its close list.
/// </summary>
public class ItemTipsWndData
{
    public uint m_itemID;
    public UIFlag[] m_closeUI;
}
