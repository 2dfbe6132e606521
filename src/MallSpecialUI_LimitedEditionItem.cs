/*
 * Shows one limited-edition offer row. UpdateItem fills the item icon, prices, pay-type icons and
 * remaining count, places each icon beside its price text, and enables or disables the buy button.
 * The row keeps the item and the owning panel so that a buy click can pass the item's index to
 * RequestBuyItem. ClearItem empties the row when it is hidden.
 */
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.Mall;
using UnityEngine;

public class MallSpecialUI_LimitedEditionItem : DragpanelItem
{
    [SerializeField]
	private GlobUI_GoodsItem m_Item;

	[SerializeField] 
	private UISprite m_OrgPayType;

    [SerializeField] 
    private UISprite m_SalePayType;

    [SerializeField] private UILabel m_OrgPrice;

    [SerializeField] private UILabel m_SalePrice;

    [SerializeField] private UILabel m_Remainder;

	[SerializeField]
	private UIImageButton m_BtnBuy;

    [SerializeField]private UILabel m_BtnWord;

    //LimitedEdition结构
    private LimitedEditionItem m_ItemInfo;

	private MallSpecialUI_LimitedEdition m_Control;

    public override void OnHideItem()
    {
        ClearItem();
    }

	//传入LimitedEdition结构
	public void UpdateItem(LimitedEditionItem itemInfo, MallSpecialUI_LimitedEdition control)
    {
		// A null item leaves the row's labels and stored references as they were.
		if (itemInfo != null)
        {
            m_Item.InitGlobItem(itemInfo.m_Item.m_nItemID, itemInfo.m_Item.m_nCount, itemInfo.m_Item.m_nMatune);

            m_OrgPrice.text = itemInfo.m_OrgPrice.ToString();
            m_SalePrice.text = itemInfo.m_SalePrice.ToString();

			m_Remainder.text = SystemTips.GetTipsContent("SpecialMall_LimitedEditionRemainder", new string[] {string.Empty, itemInfo.m_Remainder.ToString()});

            // Pay types 1, 4 and 3 each map to a sprite. Any other value keeps whatever sprite was
            // set before.
            if (itemInfo.m_OrgPayType == 1)
            {
                m_OrgPayType.spriteName = "shangcheng_M";
            }
            else if (itemInfo.m_OrgPayType == 4)
            {
                m_OrgPayType.spriteName = "shangcheng_M_bd";
            }
            else if (itemInfo.m_OrgPayType == 3)
            {
                m_OrgPayType.spriteName = "shangcheng_quan";
            }
            if (itemInfo.m_SalePayType == 1)
            {
                m_SalePayType.spriteName = "shangcheng_M";
            }
            else if (itemInfo.m_SalePayType == 4)
            {
                m_SalePayType.spriteName = "shangcheng_M_bd";
            }
            else if (itemInfo.m_SalePayType == 3)
            {
                m_SalePayType.spriteName = "shangcheng_quan";
            }

            // Icons are positioned after the price text is set, because their offset depends on
            // the printed text width.
            SetSpritePos(m_OrgPayType, m_OrgPrice);
            SetSpritePos(m_SalePayType, m_SalePrice);

            // An item the user has already bought is always disabled. Otherwise the button is
            // enabled only when stock remains and the limited-edition state is 2.
            if (itemInfo.m_AlreadyBuy)  //该用户已经购买过
            {
                m_BtnBuy.isEnabled = false;
                m_BtnWord.text = SystemTips.GetTipsContent("SpecialMall_AlreadyBuy");                
            }
            else
            {
                if (itemInfo.m_Remainder > 0)
                    m_BtnBuy.isEnabled = ((MallSpecialData.m_LimitedEditionState == 2) ? true : false);
                else
                    m_BtnBuy.isEnabled = false;
                m_BtnWord.text = SystemTips.GetTipsContent("SpecialMall_NotYetBuy");
            }

			// These are stored only when itemInfo is not null, and the buy click requires both to
			// be set.
			m_ItemInfo = itemInfo;
			m_Control = control;
		}        
    }

    public void ClearItem()
    {
        m_OrgPrice.text = string.Empty;
        m_SalePrice.text = string.Empty;
        m_Remainder.text = string.Empty;
        m_BtnWord.text = string.Empty;
        // The button is re-enabled, but with the item and panel references cleared a click does
        // nothing until the next UpdateItem.
        m_BtnBuy.isEnabled = true;

		m_ItemInfo = null;
		m_Control = null;        
    }

    private void OnClickBuyBtn()
    {
		if ( m_Control != null && m_ItemInfo != null )	
		{
			m_Control.RequestBuyItem(m_ItemInfo.m_Index, m_ItemInfo.m_Item.m_nItemID, m_ItemInfo.m_Item.m_nCount, m_ItemInfo.m_Item.m_nMatune, m_ItemInfo.m_SalePrice, m_ItemInfo.m_SalePayType);            
        }
    }

    /// <summary>
    /// Sets the icon's x to the label's x plus 1 plus half the printed text width times the label's
    /// x scale. For example, label x 100, width 40 and scale 1 give 121. The icon's y and z are
    /// kept.
    /// </summary>
    private void SetSpritePos(UISprite sp, UILabel lab)
    {
        Vector3 pos = sp.cachedTransform.localPosition;
        float offset = GlobalValue.s_UIFont.CalculatePrintedSize(lab.text, lab.supportEncoding, lab.symbolStyle).x;

        pos.x = lab.cachedTransform.localPosition.x + 1f + offset * lab.cachedTransform.localScale.x / 2;// 偏差值
        sp.cachedTransform.localPosition = pos;
    }

    private void Start()
    {
        // Applies the shared font to every label under this row.
        GlobalFunc.SetFont(gameObject);
    }
}
