/*
 * Computes the prices of one mall good in the cart. Init picks one of two modes: equip goods get a
 * list of selectable price options and are priced by the chosen option, while other goods are
 * priced per unit from m_nCost and multiplied by a count. CalculatePrice fills actualGP and
 * originGP for one unit, and RefreshNumItemInfo turns them into totals. ActualGoodsPrice and
 * OriginGoodsPrice return unit prices in the first mode and totals in the second. CartUnit fetches
 * an instance per good type and hands it to CartDefineNumItem, which sets ItemNum and NumItemPrice
 * before refreshing.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Experience;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

public class CartPriceUtil
{
    private MallGood m_mallGoods;
    /// <summary>
    /// Passed to GoodsPrice.Multiply when the origin total is built.
    /// </summary>
    private bool m_IsRebate;
    private uint m_num = 1;
    private uint m_price;
    private bool m_HasExperienceCard = false;
    /// <summary>
    /// Position in m_ListCartPrice whose price RefreshPrice uses for equip goods.
    /// </summary>
    private uint m_CheckIndex;

    private uint nActualPrice;
    private uint nOriginPrice;
    private uint nCouponPrice;
    private GoodsPrice actualGP = new GoodsPrice();
    private GoodsPrice originGP = new GoodsPrice();

    private bool m_IsTimeType = false;

    private GoodsPrice m_ActualTotalGP = new GoodsPrice();
    private GoodsPrice m_OriginTotalGP = new GoodsPrice();

    private List<CartPrice> m_ListCartPrice = new List<CartPrice>();

    public MallGood MallGoods
    {
        set { m_mallGoods = value; }
    }

    public uint ItemNum
    {
        get { return m_num; }
        set { m_num = value; }
    }

    public uint NumItemPrice
    {
        get { return m_price; }
        set { m_price = value; }
    }

    public List<CartPrice> ListCartPrice
    {
        get { return m_ListCartPrice; }
    }

    public CItemInfo itemInfo
    {
        get { return m_mallGoods.m_ItemInfo; }
    }

    public uint GoodsId
    {
        get { return m_mallGoods.m_nType; }
    }

    public uint SellIndex
    {
        get { return m_mallGoods.m_nIndexInMap; }
    }

    public uint CouponRate
    {
        get { return m_mallGoods.m_nUseChangePercent; }
    }

    /// <summary>
    /// Could be actual or total value, which depend on IsTimeType
    /// </summary>
    public GoodsPrice OriginGoodsPrice
    {
        get
        {
            if (m_IsTimeType)
            {
                return originGP;
            }

            return m_OriginTotalGP;
        }
    }

    /// <summary>
    /// Could be actual or total value, which depend on IsTimeType
    /// </summary>
    public GoodsPrice ActualGoodsPrice
    {
        get
        {
            if (m_IsTimeType)
            {
                return actualGP;
            }

            return m_ActualTotalGP;
        }
    }

    public GoodsPrice OriginGP
    {
        get { return originGP; }
    }

    public GoodsPrice ActualGP
    {
        get { return actualGP; }
    }

    public void Init(MallGood mallGoods, uint checkIndex, Callback callback, bool hasExperienceCard)
    {
        m_IsTimeType = false;

        if (mallGoods != null)
        {
            m_HasExperienceCard = hasExperienceCard;

            m_CheckIndex = checkIndex;

            m_IsTimeType = mallGoods.m_ItemInfo.IsEquip();

            m_mallGoods = mallGoods;
            m_mallGoods.m_bUseCoupon = true;

            // The count comes from m_nIndexInMap, and GetPatchPrice may adjust it by ref while
            // returning the price for that count.
            m_num = mallGoods.m_nIndexInMap;
            MallUtil.GetPatchPrice(mallGoods, false, ref m_num, out m_price);

            // For coupon goods this is true only when no coupon percent is set; for every other
            // good it is true.
            m_IsRebate = MallUtil.IsCoupon(mallGoods) ? (m_mallGoods.m_nUseChangePercent == 0) : true;

            // InitLabels also runs RefreshPrice, so unit prices exist before the totals are built
            // below.
            InitLabels();

            RefreshNumItemInfo();
        }
    }

    /// <summary>
    /// Total Goods Info With NumItem,include Actual Price && Origin Price
    /// </summary>
    public void RefreshNumItemInfo()
    {
        // The actual total comes from MallUtil using the patch price; the origin total is the unit
        // origin price times the count.
        m_ActualTotalGP = MallUtil.GetTotalGP(m_mallGoods, m_price);

        m_OriginTotalGP = originGP.Multiply(m_num, m_IsRebate);
    }

    private void InitLabels()
    {
        m_ListCartPrice.Clear();

        bool bIsCloth = false;
        if (itemInfo != null && itemInfo.IsCloth() && SystemManager.SysMgr.IsExperienceClothType(itemInfo.m_anType[2]))
        {
            bIsCloth = true;
        }
        // The experience-card option applies only to cloth items whose m_anType[2] is an
        // experience cloth type.
        m_HasExperienceCard &= bIsCloth;

        //体验卡是否还有使用次数
        m_HasExperienceCard &= ExperienceData.m_ExperienceCardInfo.m_HasUsedTime < SystemManager.SysMgr.m_ExperienceMaxUsedTime;

        if (m_HasExperienceCard)
        {
            // Added first, so it takes position 0 and a check index of 0 selects it; its price is
            // 0.
            AddCartPrice(4, 1000, 0);
        }

        if (m_mallGoods != null)
        {
            // Only equip goods get price options; other goods leave the list empty and are priced
            // from m_nCost.
            if (m_IsTimeType){
                if (m_mallGoods.m_nPrice > 0)
                {
                    AddCartPrice(0, 0, m_mallGoods.m_nPrice);
                }
                if (m_mallGoods.m_nPrice1 > 0)
                {
                    AddCartPrice(1, 1, m_mallGoods.m_nPrice1);
                }
                if (m_mallGoods.m_nPrice2 > 0)
                {
                    AddCartPrice(2, 2, m_mallGoods.m_nPrice2);
                }
                if (m_mallGoods.m_nPrice3 > 0)
                {
                    AddCartPrice(3, 3, m_mallGoods.m_nPrice3);
                }
            }
            RefreshPrice(m_CheckIndex);
        }
    }

    private void AddCartPrice(int index, int sellIndex, uint price)
    {
        CartPrice cartPrice = new CartPrice();
        cartPrice.m_Index = index;
        cartPrice.m_SellIndex = sellIndex;
        cartPrice.m_Price = price;

        m_ListCartPrice.Add(cartPrice);
    }

    public void RefreshPrice(uint checkIndex)
    {
        if (m_IsTimeType)
        {
            // An out-of-range index skips recalculation and leaves the previous unit prices in
            // place; with the options card (price 0), m_nPrice 30 and m_nPrice1 80, index 2 prices
            // at 80.
            if (m_ListCartPrice.Count > checkIndex)
            {
                CalculatePrice(m_ListCartPrice[(int)checkIndex].m_Price);
            }
        }
        else
        {
            CalculatePrice(m_mallGoods.m_nCost);
        }
    }

    private void CalculatePrice(uint priceM)
    {
        nActualPrice = priceM;
        nOriginPrice = priceM;
        nCouponPrice = priceM;
        if (MallUtil.IsCoupon(m_mallGoods))
        {
            // The coupon part is the price times the coupon percent over 100, truncated, and the
            // rest is the actual price, so 100 at 30 percent gives 30 and 70. They go in the
            // second and third slots, which the gold-coin and MBbind branches below use, and the
            // origin keeps the full 100.
            nCouponPrice = (uint)(nActualPrice * CouponRate / 100.0F);
            nActualPrice = nActualPrice - nCouponPrice;

            actualGP = new GoodsPrice(0, nCouponPrice, nActualPrice);
            originGP = new GoodsPrice(0, nCouponPrice, nOriginPrice);
        }
        else if (MallUtil.IsOnlyM(m_mallGoods))
        {
            if (MallUtil.IsRebate(m_mallGoods))
            {
                // Rebate keeps that percent of the price, truncated: 200 at 80 gives 160 while the
                // origin stays 200. The gold-coin and MBbind branches below repeat this in the
                // second and third slots.
                nActualPrice = (uint)(nActualPrice * MallUtil.GetMallGoodRebate(m_mallGoods, false) / 100.0F);
                actualGP = new GoodsPrice(nActualPrice, 0, 0, true);
                originGP = new GoodsPrice(nOriginPrice, 0, 0, true);
            }
            else
            {
                actualGP = new GoodsPrice(nActualPrice, 0, 0);
                originGP = new GoodsPrice(nOriginPrice, 0, 0);
            }
        }
        else if (MallUtil.CanUseAllGoldCoin(m_mallGoods))
        {
            if (MallUtil.IsRebate(m_mallGoods))
            {
                nActualPrice = (uint)(nActualPrice * MallUtil.GetMallGoodRebate(m_mallGoods, false) / 100.0F);
                actualGP = new GoodsPrice(0, nActualPrice, 0, true);
                originGP = new GoodsPrice(0, nOriginPrice, 0, true);
            }
            else
            {
                actualGP = new GoodsPrice(0, nActualPrice, 0);
                originGP = new GoodsPrice(0, nOriginPrice, 0);
            }
        }
        else if (MallUtil.CanUseAllMBbind(m_mallGoods))
        {
            if (MallUtil.IsRebate(m_mallGoods))
            {
                nActualPrice = (uint)(nActualPrice * MallUtil.GetMallGoodRebate(m_mallGoods, false) / 100.0F);
                actualGP = new GoodsPrice(0, 0, nActualPrice, true);
                originGP = new GoodsPrice(0, 0, nOriginPrice, true);
            }
            else
            {
                actualGP = new GoodsPrice(0, 0, nActualPrice);
                originGP = new GoodsPrice(0, 0, nOriginPrice);
            }
        }
        else
        {
            // With no matching pay type, actualGP and originGP keep their earlier values.
            Debug.LogError("UnKnown pay type in cartUnit,MallGood id=" + m_mallGoods.m_nType);
        }
    }
}
