/*
 * Manages one group of attribute checkboxes in the search UI. InitAttrChooseInfo loads the group's
 * attribute IDs and hands them to the items in order. UpdateAttrChooseShow re-evaluates each item
 * for the current goods type and location and counts how many are checked. A chosen attribute is
 * passed up to the SearchUI.
 */
using UnityEngine;
using System.Collections.Generic;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;
///属性选取单元  ItemSearch_AttrChooseCtrl
/// 一个Ctrl管理多个数据项的选取
public class ItemSearch_AttrChooseCtrl : MonoBehaviour
{
    [SerializeField]
    private SearchUI m_SearchCtrl;
    [SerializeField]
    private byte m_nAttrGroup; // 属性分组

    [SerializeField]
    private List<ItemSearch_AttrChooseItem> m_ListAttrItem = new List<ItemSearch_AttrChooseItem>();
	
    /// <summary>
    /// This stays null until InitAttrChooseInfo runs with a non-zero group, so CheckContainsAttrID
    /// throws if called before that.
    /// </summary>
    private List<byte> m_nListAttrID;

    //------------------- 数据操作 ----------------

    public byte AttributeGroup
    {
        get 
        {
             return m_nAttrGroup; 
        }
    }
    public void UpdateAttrChooseInfo(byte lastAttrID)
    {
        for (int i = 0; i < m_ListAttrItem.Count; ++i)
        {
            ItemSearch_AttrChooseItem item = m_ListAttrItem[i];
            if (item != null)
            {
                item.UpdateAttrInfo(lastAttrID);
            }
        }
    }
    public void InitAttrChooseInfo()
    {        
        if(m_nAttrGroup != 0)
        {
            m_nListAttrID = HandbookInfoMgr.GetGroupAttrIDByGroupID(m_nAttrGroup);
            // IDs and items are paired by index up to the shorter of the two lists. Any extra
            // items keep their previous attribute.
            for (int i = 0; i < m_nListAttrID.Count && i < m_ListAttrItem.Count; i++)
            {
                ItemSearch_AttrChooseItem item = m_ListAttrItem[i];
                if (item != null)
                {
                    item.InitAttrInfo(m_nListAttrID[i]);
                }
            }
        }
        else
        {
            Debug.Log("Init Attribute Choose Info Error: Attribute Group is 0!");
        }
    }

    //------------------- 显示相关 ----------------

    public void UpdateAttrChooseShow(GoodsType goodsType, ESerchUIUseAddress useAddress, byte lastAttrID, out int count)
    {
        count = 0;
        for (int i = 0; i < m_ListAttrItem.Count; ++i)
        {
            // Unlike the other loops here, this one does not skip null entries.
            m_ListAttrItem[i].UpdateAttr(goodsType, useAddress, lastAttrID);
            if (m_ListAttrItem[i].Checked)
            {              
                count++;
            }
        }
    }

    //------------------ UI响应 --------------------

    /// <summary>
    /// 属性筛选
    /// </summary>
    /// <param name="attrID"></param>
    public void ChooseAttr(byte attrID)
    {
        if (m_SearchCtrl != null)
        {
            m_SearchCtrl.ChooseAttr(attrID);
        }
    }

    /// <summary>
    /// 取消属性筛选
    /// </summary>
    public void UnChooseAttr()
    {
        for (int i = 0; i < m_ListAttrItem.Count; ++i)
         {
            ItemSearch_AttrChooseItem item = m_ListAttrItem[i];
            if (item != null)
            {
                // Passing 0 matches no item with a non-zero attribute ID, so those items end up
                // unchecked.
                item.ResetChooseState(0);
            }
        }
    }
    //--------------------- 工具方法 ----------------
    public bool CheckContainsAttrID(byte attrID)
    {
        return m_nListAttrID.Contains(attrID);
    }
}
