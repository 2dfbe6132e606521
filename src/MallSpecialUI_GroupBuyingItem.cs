/*
 * Renders one group-buying offer row and forwards its buy clicks. UpdateItem fills in prices,
 * pay-type sprites and button states from a GroupBuyingItem, then picks one of two layouts. When
 * the offer allows a max buy, the row shows the max-buy button and remaining-count controls over
 * narrow price backgrounds; otherwise it hides them and widens the backgrounds. Both buy buttons
 * go through CanBuy, which calls the owning MallSpecialUI_GroupBuying's RequestBuyItem and then
 * locks the row until m_IsBuyReturn is true again, either through BuyItemReturn or after one
 * second in Update. ClearItem runs when the row is hidden and drops the stored offer and
 * controller, so CanBuy refuses until the next UpdateItem.
 */
using UnityEngine;

using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Mall;

public class MallSpecialUI_GroupBuyingItem : DragpanelItem
{
    /// <summary>
    /// Price-background x scale for the max-buy layout; TARGET_SIZEX is the wider scale used when
    /// the max-buy controls are hidden.
    /// </summary>
    private const float OLD_SIZEX = 130.0f;
    private const float TARGET_SIZEX = 216.0f;
    /// <summary>
    /// Vertical gap by which the sale-price group sits below the original-price group.
    /// </summary>
    private const float DIFFERENCE_IN_HEIGHT = 42.0f;
    
    [SerializeField] private GlobUI_GoodsItem m_Item;
    [SerializeField] private UISprite m_OrgPayType;
    [SerializeField] private UISprite m_SalePayType;
    [SerializeField] private UILabel m_OrgPrice;
    [SerializeField] private UILabel m_SalePrice;
    [SerializeField] private UILabel m_CustomCount;
    [SerializeField] private UIImageButton m_BtnBuy;
    [SerializeField] private UILabel m_BtnWord;
    [SerializeField] private UIImageButton m_BtnMaxBuy;
    [SerializeField] private UILabel m_LSurplusNum;
    [SerializeField] private UISprite m_SpOrgPayBg;
    [SerializeField] private UISprite m_SpSalePayBg;
    [SerializeField] private GameObject m_GSurplusBg;
    [SerializeField] private GameObject m_GOrgPay;
    [SerializeField] private GameObject m_GSalePay;
    /// <summary>
    /// Anchor of the original-price group in the max-buy layout, while targetPosition is used for
    /// the single-buy layout. Because both are serialized, inspector values replace these defaults.
    /// </summary>
    [SerializeField] private Vector3 cachePosition = new Vector3(37.0f, 52.0f, 0.0f);
    [SerializeField] private Vector3 targetPosition = new Vector3(94.0f, 52.0f, 0.0f);

    private GroupBuyingItem     m_ItemInfo;
    private MallSpecialUI_GroupBuying m_Control;

    /// <summary>
    /// Purchase gate: it is false from a buy request until a reply arrives or one second passes,
    /// and CanBuy refuses while it is false.
    /// </summary>
    private bool    m_IsBuyReturn;
    private float   m_WaitTime;

    public override void OnHideItem()
    {
        ClearItem();
    }
    
    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }
    
    void Update()
    {
        if (!m_IsBuyReturn)
        {
            // Fallback unlock when no reply comes: clicks are accepted again after 1.0 s of frame
            // time. For example, three frames of 0.4 s reach 1.2 s and reopen the gate.
            m_WaitTime += Time.deltaTime;
            if (m_WaitTime >= 1.0f)
            {
                m_IsBuyReturn = true;
            }
        }
    }
    
    public void UpdateItem(GroupBuyingItem itemInfo, MallSpecialUI_GroupBuying control)
    {
        // Opens the gate so a recycled row does not stay locked by a purchase made with its
        // previous offer.
        m_IsBuyReturn = true;

        // With null info nothing is refreshed, and the previously stored offer and controller stay
        // in place.
        if (itemInfo != null)
        {
            m_Item.InitGlobItem(itemInfo.m_Item.m_nItemID, itemInfo.m_Item.m_nCount, itemInfo.m_Item.m_nMatune);
            m_OrgPrice.text = itemInfo.m_OrgPrice.ToString();
            m_SalePrice.text = itemInfo.m_SalePrice.ToString();
            m_CustomCount.text = SystemTips.GetTipsContent("SpecialMall_GroupBuyingCustomCount", string.Empty, itemInfo.m_CustomCount.ToString());
            
            // Pay codes 1, 4 and 3 each select a sprite; any other code leaves the sprite name
            // unchanged.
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

            // Must run after the price texts are set, because the sprite's x depends on the
            // printed width of the label text.
            SetSpritePos(m_OrgPayType, m_OrgPrice);
            SetSpritePos(m_SalePayType, m_SalePrice);
            
            if (itemInfo.m_IsCanMaxBuy)
            {
                bool tmpGroupBuyingState = (MallSpecialData.m_GroupBuyingState == ((int)MallGroupBuyingState.ONSALE) ? true : false);
                // A remaining count of 0 disables both buttons whatever the sale state. Otherwise
                // both are enabled only while the shared group-buying state is ONSALE.
                if (itemInfo.m_SurplusCount != 0)
                {
                    m_BtnBuy.isEnabled = tmpGroupBuyingState ? true : false;
                    m_BtnMaxBuy.isEnabled = tmpGroupBuyingState ? true : false;
                    m_BtnWord.text = SystemTips.GetTipsContent("SpecialMall_NotYetBuy");
                }
                else
                {
                    m_BtnBuy.isEnabled = false;
                    m_BtnMaxBuy.isEnabled = false;
                    m_BtnWord.text = SystemTips.GetTipsContent("SpecialMall_AlreadyBuy");
                }

                SetObjectState(true);
                SetObjectScale(OLD_SIZEX);
                SetSpritePos(cachePosition);
            }
            else
            {
                // Without max buy, sold-out is judged by m_AlreadyBuy instead of the remaining
                // count. The max-buy button is not touched here, but it is hidden just below.
                if (itemInfo.m_AlreadyBuy)
                {
                    m_BtnBuy.isEnabled = false;
                    m_BtnWord.text = SystemTips.GetTipsContent("SpecialMall_AlreadyBuy");
                }
                else
                {
                    m_BtnBuy.isEnabled = (MallSpecialData.m_GroupBuyingState == ((int)MallGroupBuyingState.ONSALE) ? true : false);
                    m_BtnWord.text = SystemTips.GetTipsContent("SpecialMall_NotYetBuy");
                }
                
                SetObjectState(false);
                SetObjectScale(TARGET_SIZEX);
                SetSpritePos(targetPosition);
            }

            // Set in both layouts, although the label is visible only in the max-buy layout.
            m_LSurplusNum.text = SystemTips.GetTipsContent("MallSpecila_GroupBuy_Txt", string.Empty, itemInfo.m_SurplusCount.ToString());
            // Stored last; the click handlers read these values to build the request.
            m_ItemInfo = itemInfo;
            m_Control = control;
        }
    }

    public void ClearItem()
    {
        m_OrgPrice.text = string.Empty;
        m_SalePrice.text = string.Empty;
        m_CustomCount.text = string.Empty;
        m_BtnWord.text = string.Empty;
        // Buttons are re-enabled and texts blanked. Sprites, layout and the remaining-count label
        // are left for the next UpdateItem to overwrite.
        m_BtnBuy.isEnabled = true;
        m_BtnMaxBuy.isEnabled = true;
        m_ItemInfo = null;
        m_Control = null;
    }

    private void OnClickBuyBtn()
    {
        CanBuy(1);
    }

     private void OnClickBuyMaxBtn()
    {
        // Requests the whole remaining count; a count of 0 is rejected by CanBuy's buyCount > 0
        // check.
        CanBuy((int)m_ItemInfo.m_SurplusCount);
    }

    private void CanBuy(int buyCount)
    {
        // Requires a bound controller and offer, an open gate and a positive count. The gate
        // closes and the timer restarts before the request is sent.
        if (m_Control != null && m_ItemInfo != null && m_IsBuyReturn && buyCount > 0)
        {
            m_IsBuyReturn = false;
            m_WaitTime = 0.0f;
            m_Control.RequestBuyItem(m_ItemInfo, (uint)buyCount);
        }
    }

    private void BuyItemReturn(object o)
    {
        m_IsBuyReturn = true;
    }

    private void SetSpritePos(UISprite sp, UILabel lab)
    {
        Vector3 tmpPos = sp.cachedTransform.localPosition;
        // Places the pay sprite beside its price label at x = label x + 3 + half the printed width
        // times the label's x scale. For example, a label at 10 with printed width 2 and scale 20
        // gives 10 + 3 + 20 = 33. The sprite keeps its own y and z.
        float tmpSize = GlobalValue.s_UIFont.CalculatePrintedSize(lab.text, lab.supportEncoding, lab.symbolStyle).x;
        tmpPos.x = lab.cachedTransform.localPosition.x + 3.0f + (tmpSize * lab.cachedTransform.localScale.x / 2);
        sp.cachedTransform.localPosition = tmpPos;
    }

    private void SetSpritePos(Vector3 pos)
    {
        m_GOrgPay.transform.localPosition = pos;
        // The sale group is offset straight down by DIFFERENCE_IN_HEIGHT, so with the default
        // cachePosition (37, 52, 0) it lands at (37, 10, 0).
        m_GSalePay.transform.localPosition = pos + new Vector3(0.0f, -DIFFERENCE_IN_HEIGHT, 0.0f); 
    }

    private void SetObjectState(bool state)
    {
        // Toggles the three controls that belong only to the max-buy layout.
        m_BtnMaxBuy.gameObject.SetActive(state);
        m_GSurplusBg.SetActive(state);
        m_LSurplusNum.gameObject.SetActive(state);
    }
    
    private void SetObjectScale(float size_x)
    {
        // Only the x scale changes; each background keeps its current y and z.
        m_SpOrgPayBg.cachedTransform.localScale = new Vector3(size_x, m_SpOrgPayBg.cachedTransform.localScale.y, m_SpOrgPayBg.cachedTransform.localScale.z);
        m_SpSalePayBg.cachedTransform.localScale = new Vector3(size_x, m_SpSalePayBg.cachedTransform.localScale.y, m_SpSalePayBg.cachedTransform.localScale.z);
    }
}
