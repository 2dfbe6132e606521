using UnityEngine;
using PrideLor.Client.Logic.StarShow;

/// <summary>
/// Sta show mall item.
/// </summary>
public class StarShowMallItem : OverlappedItemBase
{
    [SerializeField]
    UICheckboxExtern m_CheckBox;
    [SerializeField]
    GlobUI_GoodsItem m_Item;
    [SerializeField]
    GameObject m_GoBtns;
    [SerializeField]
    GameObject m_GoItem;
    [SerializeField]
    GameObject m_GoLock;
    [SerializeField]
    UILabel m_LblFashion;
    [SerializeField]
    UILabel m_LblCount;
    [SerializeField]
    DragablePanelItemShow m_ItemShowGuide;
    [SerializeField]
    UISprite m_SpriteTag;
    [SerializeField]
    GameObject m_GoAlreadyGet;
    [SerializeField]
    GameObject m_GoCountInfo;

    private StarShowMallCtrl m_Ctrl;
    private PrideLor.Client.Network.StarShow.StarShowMallInfo m_Info;

    public override void InitItem(object data)
    {
        m_Info = data as PrideLor.Client.Network.StarShow.StarShowMallInfo;
        if (m_Info != null)
        {
            // Only the cell at index 0 anchors the mall guide, and only while the guide is in the
            // mall stage and the controller is set.
            if (CurIndex == 0 && StarShowData.IsGuidingMall() && m_Ctrl != null && m_ItemShowGuide != null)
            {
                m_Ctrl.ShowItemGuide(m_ItemShowGuide.TransShowGameObject);

                m_ItemShowGuide.InitItem(m_Ctrl.DockTL, m_Ctrl.DockBR);
            }
            PrideLor.Client.Common.IItemBriefInfo itemInfo = m_Info.m_ExchangeItem;
            if (m_Item != null && itemInfo != null)
            {
                m_Item.InitGlobItem(itemInfo);
            }

            if (m_GoAlreadyGet != null)
            {
                // Owned items show the "already got" mark instead of the count info, and never
                // show the exchangeable tag.
                m_GoAlreadyGet.SetActive(m_Info.m_nAlreadyHave);
            }
            if (m_GoCountInfo != null)
            {
                m_GoCountInfo.SetActive(!m_Info.m_nAlreadyHave);
            }

            bool isLock = StarShowMallData.IsLock(m_Info);

            if (m_Info.m_nAlreadyHave)
            {
                m_SpriteTag.gameObject.SetActive(false);
            }
            else
            {
                bool show = StarShowMallData.CheckCanExchange(m_Info);
                m_SpriteTag.gameObject.SetActive(show);
            }

            if (m_GoLock)
            {
                m_GoLock.SetActive(isLock);
            }
            // The fashion requirement text is set only for locked items; unlocked cells keep
            // whatever the label already had.
            if (isLock)
            {
                if (m_LblFashion != null)
                {
                    m_LblFashion.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("StarShow_Mall_Fashion", new string[] { null, m_Info.m_nFashion.ToString() });
                }
            }
            ShowItem(true);
        }
    }

    void OnCheckItem(bool isChecked)
    {
        // Checked shows the buttons and unchecked shows the item face, as ShowItem takes the
        // inverse.
        ShowItem(!isChecked);
    }

    void ShowItem(bool isShow)
    {
        if (m_GoBtns != null)
        {
            m_GoBtns.SetActive(!isShow);
        }
        if (m_GoItem != null)
        {
            m_GoItem.SetActive(isShow);
        }
        // The "already got" mark follows the face only for owned items, so it hides while the
        // buttons are shown.
        if (m_GoAlreadyGet != null&&m_Info!=null&&m_Info.m_nAlreadyHave)
        {
            m_GoAlreadyGet.SetActive(isShow);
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
        m_Ctrl = ctrl as StarShowMallCtrl;
        if (m_CheckBox != null && grid != null)
        {
            // All cells in one grid share the grid as radio root, so only one cell's checkbox
            // stays checked at a time.
            m_CheckBox.radioButtonRoot = grid.transform;
        }
    }

    void OnClick()
    {
        if (m_Info != null)
        {
            // Owned items keep their face visible, but a click still previews them.
            if (!m_Info.m_nAlreadyHave)
            {
                ShowItem(false);
            }
            if (m_Ctrl != null)
            {
                if (m_ItemShowGuide != null)
                {
                    m_Ctrl.FinishGuide(PrideLor.Client.Common.StarShowGuideStep.MallFristItem, m_ItemShowGuide.TransShowGameObject);
                }
                m_Ctrl.RequestPreviewEquip(m_Info.m_ExchangeItem.m_nItemID);
            }
        }
    }

    void OnDrag()
    {
        if (m_Ctrl != null)
        {
            m_Ctrl.OnDragItem();
        }
    }

    #region Operate_UIGlobeItem

    void OnClickDetail()
    {
        ShowItem(true);
        if (m_Item != null)
        {
            m_Item.SendMessage("OnClickEvent");
        }
    }

    #endregion

    /// <summary>
    /// Called on click exchange button.
    /// </summary>
    void OnClickExchangeBtn()
    {
        if (m_Ctrl != null)
        {
            ShowItem(true);
            m_Ctrl.ShowDetail(m_Info);
            if (m_ItemShowGuide != null)
            {
                m_Ctrl.FinishGuide(PrideLor.Client.Common.StarShowGuideStep.ExchangeOpen, m_ItemShowGuide.TransShowGameObject);
            }
        }
    }
}
