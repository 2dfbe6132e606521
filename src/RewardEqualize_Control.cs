/*
 * Shows reward equalize entries in a scrollable panel and sizes the window to the entry count.
 * OnShowWnd takes the pending entries from RewardData, clones m_preItem for each one and adds it
 * to the grid. ChangeBGSize then grows the background, clip area, collider and scroll bar,
 * starting from sizes cached in Awake. OnHideWnd destroys the clones and empties the grid, so each
 * show starts from an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client;
using PrideLor.Client.Network.Item;

public class RewardEqualize_Control : UIWnd 
{
    [SerializeField]
    RewardEqualize_Item m_preItem;
    [SerializeField]
    UISimpleGrid m_selfGrid;
    [SerializeField]
    Transform m_transContent;
    [SerializeField]
    UIDraggablePanel m_dragPanel;
    [SerializeField]
    UISprite m_picBackGround;
    [SerializeField]
    UIPanel m_ItemPanel;
    [SerializeField]
    BoxCollider m_panelCollider;
    [SerializeField]
    float m_nItemSpace;
    [SerializeField]
    int m_nMaxViewCount;
    [SerializeField]
    UIImageButton m_btnClick;
    [SerializeField]
    UISprite m_picScrollBar;
    [SerializeField]
    UIScrollBar m_ScrollBar;

    List<RewardEqualize_Item> m_listItem = new List<RewardEqualize_Item>();
    /// <summary>
    /// Base sizes captured in Awake; ChangeBGSize always adds to these, so repeated shows do not
    /// grow the window cumulatively.
    /// </summary>
    Vector3 m_baseBGScale = Vector3.zero;
    Vector4 m_basePanelSize = Vector4.zero;
    
    public override UIFlag UIID
    {
        get { return UIFlag.ui_rewardequalize; }
    }

    protected override void Awake()
    {
        base.Awake();
        if (m_picBackGround)
        {
            m_baseBGScale = m_picBackGround.transform.localScale;
        }
        else
        {
            Debug.Log("RewardEqualize_Control Awake, m_picBackGround can not be null.");
        }

        if (m_ItemPanel)
        {
            m_basePanelSize = m_ItemPanel.clipRange;
        }
        else
        {
            Debug.Log("RewardEqualize_Control Awake, m_ItemPanel can not be null.");
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        List<EqualizeInfo> gtList = RewardData.PopEqualizeInfo();
        if (gtList != null)
        {
            for (int i = 0; i < gtList.Count; i++)
            {
                GameObject go = Instantiate(m_preItem.gameObject) as GameObject;
                RewardEqualize_Item comp = go.GetComponent<RewardEqualize_Item>();
                comp.InitEqualizeItem(gtList[i]);
                m_listItem.Add(comp);
                m_selfGrid.AddItemToGrid(go);
            }

            // Receives the full entry count; ChangeBGSize caps it at m_nMaxViewCount.
            ChangeBGSize(gtList.Count);
            m_dragPanel.ResetPosition();
        }
        else
        {
            Debug.Log("RewardEqualize_Control OnShowWnd, gtList can not be null.");
        }
        
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        for (int i = 0; i < m_listItem.Count; i++)
        {
            Destroy(m_listItem[i].gameObject);
        }
        m_listItem.Clear();
        m_selfGrid.DestoryItems();
        base.OnHideWnd();
    }

    /// <summary>
    /// Example: 6 entries, a max view of 4 and a spacing of 60 give ChangeValue 240. With a button
    /// height of 50 and a base background height of 200, the background becomes 490 high. The
    /// button then sits at y -490 + 25 + 20 = -445 and the content at y 245.
    /// </summary>
    void ChangeBGSize(int nItemCount)
    {
        if (nItemCount > m_nMaxViewCount)
        {
            nItemCount = m_nMaxViewCount;
        }

        float ChangeValue = nItemCount * m_nItemSpace;
        float ButtonOffset = 0f;
        if (m_btnClick != null)
        {
            // The button target's y scale serves as the button height.
            ButtonOffset = m_btnClick.target.transform.localScale.y;
        }
        
        //调整背景
        if (m_picBackGround != null)
        {
            m_picBackGround.transform.localScale = m_baseBGScale + new Vector3(0, ChangeValue + ButtonOffset, 0);

            if (m_btnClick != null)
            {
                Vector3 vPos = m_btnClick.transform.localPosition;
                vPos.y = -m_picBackGround.transform.localScale.y + ButtonOffset / 2 + 20;
                m_btnClick.transform.localPosition = vPos;
            }

            if (m_transContent != null)
            {
                Vector3 tPos = m_transContent.localPosition;
                tPos.y = m_picBackGround.transform.localScale.y / 2;
                m_transContent.localPosition = tPos;
            }
        }

        if (m_ItemPanel != null)
        {
            Vector3 vPanel = m_ItemPanel.transform.localPosition;
            vPanel.x = 0;
            vPanel.y = 0;
            m_ItemPanel.transform.localPosition = vPanel;
            // NGUI's clipRange holds center x, center y, width and height. The height grows by
            // ChangeValue while the center drops by half of it, so the top edge stays fixed and
            // the area extends downward.
            m_ItemPanel.clipRange = m_basePanelSize + new Vector4(0, -ChangeValue / 2, 0, ChangeValue);

            if (m_panelCollider != null)
            {
                // The collider follows the clip area's center y and height, so the drag area
                // matches the visible list.
                Vector3 vColl = m_panelCollider.center;
                vColl.y = m_ItemPanel.clipRange.y;
                m_panelCollider.center = vColl;

                Vector3 vColSize = m_panelCollider.size;
                vColSize.y = m_ItemPanel.clipRange.w;
                m_panelCollider.size = vColSize;
            }

            if (m_picScrollBar != null)
            {
                Vector3 vSprSize = m_picScrollBar.transform.localScale;
                // The scroll bar sprite height equals the added height, for example 240 for four
                // visible entries at a spacing of 60.
                vSprSize.y = ChangeValue;
                m_picScrollBar.transform.localScale = vSprSize;
            }
        }
       
        if (m_ScrollBar != null)
        {
            // Scrolls back to the start after resizing.
            m_ScrollBar.scrollValue = 0;
        }

    }

    void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
}
