/*
 * Edits the purchase count of a counted cart good and shows its discount tiers. SetInfo seeds the
 * count from the good's m_nIndexInMap and lets MallUtil.GetPatchPrice adjust it and return a
 * price. It writes the result back and ticks each tier whose range holds the count. Submitting the
 * input repeats that patch step, then UpdateInfo pushes count and price into the shared
 * CartPriceUtil, redraws the total and runs the callback handed over by CartUnit. CartDefineUnit
 * draws one tier's text, checkbox and currency icons.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network.Mall;
using UnityEngine;

public class CartDefineNumItem : MonoBehaviour
{
    [SerializeField]
    private UIInput m_Input;
    [SerializeField]
    private CartDefineUnit m_Discount1;
    [SerializeField]
    private CartDefineUnit m_Discount2;
    [SerializeField]
    private UISprite m_IconMB;
    [SerializeField]
    private UISprite m_IconMBbind;
    [SerializeField]
    private UISprite m_IconGoldCoin;
    [SerializeField]
    private UILabel m_TotalLabel;
    [SerializeField]
    private CartUnit m_CartUnit;
    /// <summary>
    /// Purchase count; the same value is kept in the good's m_nIndexInMap, which SetInfo reads and
    /// both SetInfo and UpdateInfo overwrite.
    /// </summary>
    private uint m_num = 1;
    private uint m_Total;
    private string m_PrevText = string.Empty;
    private MallGood m_MallGood;
    private CartPriceUtil m_CartPrice;
    private uint m_price;
    private Callback m_NumChangeCallback;

    void Start()
    {
        if (m_Input != null)
        {
            m_Input.onSubmit = OnSubmit;
        }
    }

    private void OnSubmit(string text)
    {
        if (m_MallGood != null)
        {
            // A failed parse, such as empty text, a minus sign or a number past uint range, leaves
            // m_num at 0 before GetPatchPrice sees it.
            uint.TryParse(text, out m_num);
            MallUtil.GetPatchPrice(m_MallGood, false, ref m_num, out m_price);
            // GetPatchPrice can change m_num by ref, so the box is rewritten to show the count
            // that was actually priced.
            m_Input.text = m_num.ToString();

            UpdateInfo();
        }
    }

    public void SetInfo(MallGood mallGood, CartPriceUtil cartPriceUtil, Callback callback)
    {
        if (mallGood != null)
        {
            m_MallGood = mallGood;
            m_CartPrice = cartPriceUtil;
            m_num = mallGood.m_nIndexInMap;

            // The box is set here only on a true return, but it is set again after SetNumandValue
            // whenever m_Input exists.
            if (MallUtil.GetPatchPrice(m_MallGood, false, ref m_num, out m_price))
            {
                m_Input.text = m_num.ToString();
            }

            // GetPatchPrice may have changed m_num by ref; the adjusted count is stored back so the
            // tier checks below, the total and the box all match the patched price in m_price.
            m_MallGood.m_nIndexInMap = m_num;

            if (m_Discount1 != null)
            {
                m_Discount1.InitData(mallGood.m_nDiscount1Min, mallGood.m_nDiscount1Max, mallGood.m_nPatchPrice1, mallGood);
                // A tier is ticked only when no coupon percent applies, the tier price is above
                // zero and the count is inside its inclusive range; with min 10 and max 49, a
                // count of 10 ticks it and 50 does not.
                m_Discount1.Checked = (m_MallGood.m_nUseChangePercent == 0) && (mallGood.m_nPatchPrice1 > 0) && (m_num >= m_MallGood.m_nDiscount1Min) && (m_num <= m_MallGood.m_nDiscount1Max);
            }
            if (m_Discount2 != null)
            {
                m_Discount2.InitData(mallGood.m_nDiscount2Min, mallGood.m_nDiscount2Max, mallGood.m_nPatchPrice2, mallGood);
                m_Discount2.Checked = (m_MallGood.m_nUseChangePercent == 0) && (mallGood.m_nPatchPrice2 > 0) && (m_num >= m_MallGood.m_nDiscount2Min) && (m_num <= m_MallGood.m_nDiscount2Max);
            }
        }

        // Runs even when mallGood is null, using the count, price and CartPriceUtil kept from an
        // earlier call.
        SetNumandValue();

        if (m_Input != null)
        {
            m_Input.text = m_num.ToString();
            // The callback is stored only when the input exists, so without an input UpdateInfo
            // has nothing to call.
            m_NumChangeCallback = callback;
        }
    }

    void UpdateInfo()
    {
        if (m_MallGood != null)
        {
            // Recalculation and the callback need every display reference set; the tier checks and
            // the write-back below run either way.
            if ((m_CartUnit != null) && (m_TotalLabel != null) && (m_IconMB != null) && (m_IconMBbind != null) && (m_IconGoldCoin != null))
            {
                SetNumandValue();

                if (m_NumChangeCallback != null)
                {
                    m_NumChangeCallback();
                }
            }

            if (m_Discount1 != null)
            {
                m_Discount1.Checked = (m_MallGood.m_nUseChangePercent == 0) && (m_MallGood.m_nPatchPrice1 > 0) && (m_num >= m_MallGood.m_nDiscount1Min) && (m_num <= m_MallGood.m_nDiscount1Max);
            }
            if (m_Discount2 != null)
            {
                m_Discount2.Checked = (m_MallGood.m_nUseChangePercent == 0) && (m_MallGood.m_nPatchPrice2 > 0) && (m_num >= m_MallGood.m_nDiscount2Min) && (m_num <= m_MallGood.m_nDiscount2Max);
            }

            m_MallGood.m_nIndexInMap = m_num;
        }
    }

    private void SetNumandValue()
    {
        if (m_CartPrice != null)
        {
            // Count and per-patch price must be set before RefreshNumItemInfo, which reads both to
            // build the totals; for non-equip goods ActualGoodsPrice then returns that total.
            m_CartPrice.ItemNum = m_num;
            m_CartPrice.NumItemPrice = m_price;

            m_CartPrice.RefreshNumItemInfo();

            m_CartPrice.ActualGoodsPrice.ToText(m_TotalLabel, m_TotalLabel.font, m_IconMB, m_IconMBbind, m_IconGoldCoin, 1.5f);
        }
    }
}

[System.Serializable]
public class CartDefineUnit
{
    [SerializeField]
    private UICheckboxExtern m_Checkbox;
    [SerializeField]
    private UILabel m_Label;
    [SerializeField]
    private UILabel m_FadeLabel;
    [SerializeField]
    private string m_DescFormat;
    [SerializeField]
    private UISprite m_IconMB;
    [SerializeField]
    private UISprite m_IconMBbind;
    [SerializeField]
    private UISprite m_IconGoldCoin;

    public void InitData(uint min, uint max, uint price, MallGood mallGoods)
    {
        // Only min and price reach the format, as {0} and {1}, so max is not shown; a null format
        // gives null label text.
        string label = m_DescFormat == null ? null : string.Format(m_DescFormat, min, price);

        if (m_Label != null)
        {
            m_Label.text = label;
        }

        if (m_FadeLabel != null)
        {
            m_FadeLabel.text = label;
        }

        if (m_Checkbox != null)
        {
            // A tier with no price has its checkbox hidden.
            m_Checkbox.gameObject.SetActive(price != 0);
        }

        if (mallGoods != null)
        {
            GetActualGP(mallGoods, price);
        }
    }

    /// <summary>
    /// Write-only; it forwards to CheckedGradually and does nothing when no checkbox is set.
    /// </summary>
    public bool Checked
    {
        set
        {
            if (m_Checkbox != null)
            {
                m_Checkbox.CheckedGradually = value;
            }
        }
    }

    private void GetActualGP(MallGood mallGoods, uint priceM)
    {
        GoodsPrice actualGP = MallUtil.GetActualGP(mallGoods, priceM);

        if (actualGP != null)
        {
            if (m_Label != null)
            {
                // All three icons share one spot just right of the label: its relative width plus
                // 0.75, times the x scale; with width 4 and scale 20 that is 95 units right of the
                // label.
                Vector3 pos = ((m_Label.relativeSize.x + 0.75f) * m_Label.cachedTransform.localScale.x * Vector3.right) + m_Label.cachedTransform.localPosition;
                if (m_IconMB != null)
                {
                    // Each icon shows only when its currency part of the converted tier price is
                    // nonzero.
                    m_IconMB.gameObject.SetActive(actualGP.PriceM != 0);
                    m_IconMB.cachedTransform.localPosition = pos;
                }

                if (m_IconMBbind != null)
                {
                    m_IconMBbind.gameObject.SetActive(actualGP.PriceMbind != 0);
                    m_IconMBbind.cachedTransform.localPosition = pos;
                }

                if (m_IconGoldCoin != null)
                {
                    m_IconGoldCoin.gameObject.SetActive(actualGP.PriceG != 0);
                    m_IconGoldCoin.cachedTransform.localPosition = pos;
                }
            }
        }
    }
}
