/*
 * Extends the goods slot with a checkbox that swaps the normal item node for a pop-up group of
 * detail buttons, used only for equipment. After each base initialization the subclass records the
 * item, looked up again by id for catalogue items and null for currencies, and resets the nodes so
 * the item node shows. Checkbox changes arrive at OnActivate, while detail and preview buttons
 * arrive at OnClickDetail and OnClickPreview. These reset the checkbox without animation and then
 * either forward the click to the base OnClickEvent through SendMessage or invoke the preview
 * handler.
 */
using UnityEngine;

using PrideLor.Client.Logic.Role;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;

/// <summary>
/// 通用物品，扩展有详情部分
/// </summary>
public class GlobUI_GoodsItemEx : GlobUI_GoodsItem
{
    [SerializeField]
    private GameObject m_GoodItemNode;
    [SerializeField]
    private GameObject m_PopGroupNode;
    [SerializeField]
    private UIButtonMessage[] m_ButtonMessage;
    [SerializeField]
    private UICheckboxExtern m_CheckBox;

    private CItemInfo m_ItemInfo;
    private bool m_IsActive;
    private Callback<CItemInfo> m_OnPreview;

    public CItemInfo ItemInfo
    {
        get { return m_ItemInfo; }
    }

    private void InitPopGroup()
    {
        // Only equip items can open the pop group. Every other item, and a null one, keeps the
        // item node visible whatever the checkbox says.
        m_IsActive = m_ItemInfo != null && m_ItemInfo.IsEquip();

        UIUtils.SetActive(m_GoodItemNode, true);
        UIUtils.SetActive(m_PopGroupNode, false);
    }

    public override void InitGlobItem(uint itemId, ushort itemCount, int validTime)
    {
        base.InitGlobItem(itemId, itemCount, validTime);
        m_ItemInfo = ItemDataMgr.GetByID(itemId);
        InitPopGroup();
	}

    public override void InitGlobItem(ItemNumerical_Type numType, int nValue, bool isShowName)
    {
        base.InitGlobItem(numType, nValue, isShowName);
        // Currencies carry no item info, so detail clicks and preview pass null or do nothing.
        m_ItemInfo = null;
		InitPopGroup();
	}

    public override void OnHideItem()
    {
        base.OnHideItem();
        m_ItemInfo = null;
        m_IsActive = false;
    }

    public void SetRadioButtonRoot(UnityEngine.Transform checkboxRoot)
    {
        if (m_CheckBox != null)
        {
            m_CheckBox.radioButtonRoot = null;
            // The same detach, reset and reattach order as ReInitCheckBoxState is used, except
            // that the new root is attached instead of the old one.
            m_CheckBox.CheckedInstantly = m_CheckBox.startsChecked;
            m_CheckBox.radioButtonRoot = checkboxRoot;
        }
    }

    public void SetPreviewHandler(Callback<CItemInfo> onPreview)
    {
        m_OnPreview = onPreview;
    }

    private void OnActivate(bool isChecked)
    {
        if (m_IsActive)
        {
            UIUtils.SetActive(m_GoodItemNode, !isChecked);
            UIUtils.SetActive(m_PopGroupNode, isChecked);
        }
    }

    private void OnClickDetail(GameObject go)
    {
        // A checkbox click on a non-equip item acts as a plain item click. On an equip item the
        // checkbox instead toggles the pop group through OnActivate.
        if (m_CheckBox != null && m_CheckBox.gameObject == go)
        {
            if (!m_IsActive && m_ItemInfo != null)
            {
                SendMessage("OnClickEvent");
            }
        }
        else if (m_ItemInfo != null)
        {
            ReInitCheckBoxState();
            SendMessage("OnClickEvent");
        }
    }

    private void OnClickPreview()
    {
        if (m_OnPreview != null)
        {
            ReInitCheckBoxState();
            // m_ItemInfo is passed as it is, so the handler receives null for currency slots.
            m_OnPreview(m_ItemInfo);
        }
    }

    private void ReInitCheckBoxState()
    {
        if (m_CheckBox != null)
        {
            //设置这样的顺序是为了让选择框直接达到非选择状态,没有移动动画。
            Transform rdp = m_CheckBox.radioButtonRoot;
            m_CheckBox.radioButtonRoot = null;
            m_CheckBox.CheckedInstantly = m_CheckBox.startsChecked;
            m_CheckBox.radioButtonRoot = rdp;
        }
    }
}
