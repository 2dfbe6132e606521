/*
 * Represents an item price in three currencies and renders it either as plain text or as a UI
 * label with a currency icon placed after each amount. The label renderer runs each non-zero
 * amount through ParseText, which pads the amount with enough spaces to leave room for an icon.
 * The running text width then sets where that icon goes. Multiply, Clone and the operators always
 * return new instances and never change the fields of an existing one.
 */
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Mall;

public class GoodsPrice : IPayInfo
{
    private uint priceM;
    private uint priceG;
    private uint priceMbind;
    private bool rebate;

    /// <summary>
    /// Shared all-zero price. No member shown assigns the fields outside a constructor, so this
    /// instance keeps its zero amounts.
    /// </summary>
    private static GoodsPrice s_None = new GoodsPrice();

    public GoodsPrice()
    {
    }

    public GoodsPrice(uint m, uint g, uint mbind)
    {
        this.priceM = m;
        this.priceG = g;
        this.priceMbind = mbind;
    }

    public GoodsPrice(uint m, uint g, uint mbind, bool r)
    {
        this.priceM = m;
        this.priceG = g;
        this.priceMbind = mbind;
        this.rebate = r;
    }

    public bool IsRebate
    {
        get { return rebate; }
    }

    public uint PriceM
    {
        get { return priceM; }
    }

    /// <summary>
    /// The value uint.MaxValue is reported as 0 here. ToText and the label renderer read the raw
    /// field instead of this property.
    /// </summary>
    public uint PriceG
    {
        get { return priceG == uint.MaxValue ? 0 : priceG; }
    }

    public uint PriceMbind
    {
        get { return priceMbind; }
    }

    public static GoodsPrice None
    {
        get { return s_None; }
    }

    /// <summary>
    /// Joins each non-zero amount with its localized currency tip in the order M, bind, gold. If
    /// every amount is zero, the result is an empty string.
    /// </summary>
    public string ToText()
    {
		string str = string.Empty;
		if(priceM > 0)
		{
			str += priceM + SystemTips.GetTipsContent("Goods_Mcoin");			
		}
		if(priceMbind > 0)
		{
			str += priceMbind + SystemTips.GetTipsContent("Goods_MbindCoin");			
		}
		if(priceG > 0)
		{
			str += priceG + SystemTips.GetTipsContent("Goods_Gold");			
		}
		return str;
    }

    /// <summary>
    /// Builds the label text and places each icon in the space gap that ParseText adds after its
    /// amount. Each icon's x is the label x plus the width so far, minus half its gap, which
    /// centres it in that gap. The gap width for every currency comes from glodSprite's x scale
    /// times spriteScale. The icon z is taken from mbSprite so all icons share one depth.
    /// </summary>
    public void ToText(UILabel label, UIFont font, UISprite mbSprite, UISprite mbbindSprte, UISprite glodSprite, float spriteScale)
    {
        Vector3 oriLabelPos = label.cachedTransform.localPosition;
        oriLabelPos.z = mbSprite.cachedTransform.localPosition.z;
        
        string payPriceCoin = string.Empty;
        float totalLength = 0.0f;

        string blankTxt = string.Empty;
        float priceTxtLength = 0.0f;
        float spriteLength = 0.0f;

        bool hasNoPay = true;    //是否不用花费

        if (priceM > 0)
        {
            hasNoPay = false;
            ParseText(out blankTxt, out priceTxtLength, out spriteLength, (float)priceM, label, glodSprite.transform.localScale.x * spriteScale);
            payPriceCoin += priceM + blankTxt;
            totalLength += priceTxtLength + spriteLength;

            Vector3 localLabelPos = oriLabelPos;
            mbSprite.gameObject.SetActive(true);
            localLabelPos.x += totalLength - spriteLength / 2;
            mbSprite.cachedTransform.localPosition = localLabelPos;
             
        }
        else
        {
            mbSprite.gameObject.SetActive(false);
        }

        if (priceMbind > 0)
        {
            hasNoPay = false;
            ParseText(out blankTxt, out priceTxtLength, out spriteLength, (float)priceMbind, label, glodSprite.cachedTransform.localScale.x * spriteScale);
			payPriceCoin += priceMbind + blankTxt;
            totalLength += priceTxtLength + spriteLength;

            Vector3 localLabelPos = oriLabelPos;
            mbbindSprte.gameObject.SetActive(true);
            localLabelPos.x += totalLength - spriteLength / 2;
            mbbindSprte.cachedTransform.localPosition = localLabelPos;
        }
        else
        {
            mbbindSprte.gameObject.SetActive(false);
        }

        if (priceG > 0)
        {
            hasNoPay = false;
            ParseText(out blankTxt, out priceTxtLength, out spriteLength, (float)priceG, label, glodSprite.cachedTransform.localScale.x * spriteScale);
			payPriceCoin += priceG + blankTxt;
            totalLength += priceTxtLength + spriteLength;

            Vector3 localLabelPos = oriLabelPos;
            glodSprite.gameObject.SetActive(true);
            localLabelPos.x += totalLength - spriteLength / 2;
            glodSprite.cachedTransform.localPosition = localLabelPos;
        }
        else
        {
            glodSprite.gameObject.SetActive(false);
        }

        // With no amount above zero, the label shows "0" and all three icons stay hidden.
        if (hasNoPay == true)
        {
            payPriceCoin = "0";
        }
        label.text = payPriceCoin;
    }

    //解析文字 光币数量字符串 附加在其后的空格字符串 光币数量字符串长度 空格字符串加默认光币图标的长度和 uiLabel控件 光币图标实际长度的一半(按X轴计)
    private void ParseText(out string blankTxt, out float priceTxtLength, out float spriteLength, float priceCoin, UILabel label, float spriteScale)
    {
        blankTxt = string.Empty;
        priceTxtLength = 0;
        spriteLength = 0;
            
        // When the label or its font is null, all outputs stay empty or zero, so the caller places
        // icons with zero offsets.
        if (label == null || label.font == null)
        {
            Debug.LogError("CartUnit ParseText error, label or font or can not be null.");
            return;
        }

        if (priceCoin > 0)
        {
            float labelScale = label.cachedTransform.localScale.x;
            string blank = " ";
            priceTxtLength = label.font.CalculatePrintedSize(priceCoin.ToString(), label.supportEncoding, label.symbolStyle).x * labelScale;

            float tmpLength = 0.0f;
            float setLength = spriteScale / labelScale;
            float blankLength = label.font.CalculatePrintedSize(blank, label.supportEncoding, label.symbolStyle).x;
            while (true)
            {
                tmpLength += blankLength;
                if (tmpLength > setLength)
                {                  
                    break;
                }
                blankTxt += blank;
                spriteLength += blankLength * labelScale;
            }
        }
        else
        {
            Debug.LogWarning("CartUnit parseText warning,price coin can not be 0.");
        }
    }

    /// <summary>
    /// Adds all three amounts into one number shown with the single mbSprite icon, which is placed
    /// to the right of the text. It returns the text without setting the label. For a zero total it
    /// returns an empty string and leaves the icon unchanged.
    /// </summary>
    public string ToTextOnlyM(UILabel label, UISprite mbSprite, float spriteScale)
    {
        float coin = priceM + priceG + priceMbind;
        Vector3 oriLabelPos = label.cachedTransform.localPosition;
        oriLabelPos.z = mbSprite.cachedTransform.localPosition.z;

        string payPriceCoin = string.Empty;
        string blankTxt = string.Empty;
        float priceTxtLength = 0.0f;
        float spriteLength = 0.0f;

        if (coin > 0)
        {
            ParseText(out blankTxt, out priceTxtLength, out spriteLength, coin, label, mbSprite.cachedTransform.localScale.x * spriteScale);
            payPriceCoin += coin  + blankTxt;
            Vector3 localLabelPos = oriLabelPos;
            mbSprite.gameObject.SetActive(true);
            localLabelPos.x += priceTxtLength + spriteLength / 2;//图标在右
            mbSprite.cachedTransform.localPosition = localLabelPos;
        }
        return payPriceCoin;
    }

    public GoodsPrice Multiply(uint num, byte discount)
    {
        // The discount is a percentage, and the code multiplies before dividing so integer
        // truncation happens only once. For example, 200 × 80 × 3 / 100 gives 480.
        return new GoodsPrice(priceM * discount * num / 100, PriceG * discount * num / 100, PriceMbind * discount * num / 100, rebate);
    }

    public GoodsPrice Multiply(uint num, bool isRebate)
    {
        // The rebate flag comes from the argument and replaces the current one.
        return new GoodsPrice(priceM * num, PriceG * num, PriceMbind * num, isRebate);
    }

    public GoodsPrice Clone()
    {
        return new GoodsPrice(priceM, PriceG, PriceMbind, rebate);
    }

    public static GoodsPrice operator +(GoodsPrice l, GoodsPrice r)
    {
        // The result keeps the left operand's rebate flag.
        return new GoodsPrice(l.priceM + r.priceM, l.PriceG + r.PriceG, l.PriceMbind + r.PriceMbind, l.rebate);
    }

    public static GoodsPrice operator *(GoodsPrice l, uint num)
    {
        // This overload passes no rebate flag, so the product always has rebate false.
        return new GoodsPrice(l.priceM * num, l.PriceG * num, l.PriceMbind * num);
    }
}
