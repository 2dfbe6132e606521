/*
 * Fills a detail panel with an item's name, intro text and goods icon from ItemInfo, skipping any
 * view reference that is not assigned.
 */
using UnityEngine;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;

/// <summary>
/// 物品详情界面
/// </summary>
public class ItemTips_normal : MonoBehaviour
{ 
    [SerializeField]
    private UILabel m_title;  //物品名称
    [SerializeField]
    private UILabel m_tips;   //说明
    [SerializeField]
    private GlobUI_GoodsItem m_item;    //物品item
    [SerializeField]
    private UIDraggablePanel m_dragPanelTips;

    /// <summary>
    /// 物品信息数据
    /// </summary>
    public CItemInfo ItemInfo { get; set; } 

    /// <summary>
    /// 刷新物品信息
    /// </summary>
    public void RefreshUI()
    {
        // With no item info, the views keep whatever they showed before.
        if (ItemInfo == null)
        {
            return;
        }

        if (null != m_title)
        {
            m_title.text = ItemInfo.m_strName;
        }     

        if (null != m_tips)
        {
            m_tips.text = ItemInfo.m_strIntro;

            // The intro panel scrolls back to its start after the new text is set.
            if (m_dragPanelTips != null)
            {
                m_dragPanelTips.ResetPosition();
            }
        }

        if (null != m_item)
        {
            // The goods view is built from the item's type value.
            m_item.InitGlobItem(ItemInfo.m_nType);
        }
    } 
}
