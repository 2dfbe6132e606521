/*
 * Shows one good as a cell of the cart grid. OnCellCreate receives the CartControl and scroll
 * panel, and OnCellShow passes a MallGood to Init, which relies on that control. Init takes this
 * good's CartPriceUtil from the control and fills in the name, tags and an asynchronously loaded
 * icon. It then shows price-option checkboxes for equip goods or the CartDefineNumItem quantity
 * editor for other goods, and registers the cell with the control. Checking an option reports its
 * type and sell index and triggers a recalculation; disabling the cell releases the icon texture.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Experience;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

public class CartUnit : MonoBehaviour
{
    private CartControl cartCtl;

    [SerializeField]
    private UITexture goodsIcon;
	[SerializeField]
	private GameObject m_LoadingTexture;
    [SerializeField]
    private UISprite tagIcon;
    [SerializeField]
    private UILabel goodsName;
    [SerializeField]
    private UILabel actualPrice;
    [SerializeField]
    private UILabel originPrice;
    [SerializeField]
    private UILabel m_askForTip;
    [SerializeField]
    private GameObject m_NoneRes;
    [SerializeField]
    private UISprite m_iconMB;
    [SerializeField]
    private UISprite m_iconMBbind;
    [SerializeField]
    private UISprite m_iconGlodCoin;
    [SerializeField]
    private UIClothEffectSign m_EffectSign;
    [SerializeField]
    private UIDragPanelContents m_DragContent;

    [SerializeField]
    private UISprite[] m_vipNumArray;
    [SerializeField]
    private List<CartGoodsPrice> m_ListCartGoodsPrice = new List<CartGoodsPrice>();

    [SerializeField]
    private Vector3 m_vipTagNumFirstPos = Vector3.zero;
    [SerializeField]
    private Vector3 m_vipTagNumSecondPos = Vector3.zero;

    [SerializeField]
    private CartDefineNumItem m_ItemDefineNode;
    [SerializeField]
    private GameObject m_PriceNode;
    /// <summary>
    /// How many price-option slots are filled; one more is allowed when the experience card
    /// applies.
    /// </summary>
    [SerializeField]
    private int labelCount = 3;

    private List<string> numbersLabel = new List<string>();

    private MallGood m_mallGoods;

    private CartPriceUtil m_CartPrice;

    private bool m_IsTimeType = false;
    private bool m_HasExperienceCard = false;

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
    /// Number of price-option slots shown by the last InitLabels; ShowPriceLabel reads it again.
    /// </summary>
    private int actualCount = 0;
	private void EnableLoadingTexture(bool isEnable)
	{
		m_LoadingTexture.SetActive(isEnable);
	}

    public void ResetCheckedPrice(byte checkedType)
    {
        if (m_ListCartGoodsPrice != null && checkedType < m_ListCartGoodsPrice.Count)
        {
            // checkedType is used as a slot index; out-of-range values and a null list do nothing.
            m_ListCartGoodsPrice[checkedType].CheckBoxPrice.isChecked = true;
        }
    }

    void LoadIconFinish(string strKey)
    {
        Texture texture = IconLoader.GetTexture(strKey);

        if (texture != null)
        {
            goodsIcon.mainTexture = texture;

            goodsIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(texture);
        }
        else
        {
            Debug.LogError("CartUnit Init,There is no texture : " + strKey);
        }

		// The loading indicator is hidden whether or not the texture was found.
		EnableLoadingTexture(false);
    }

    public void Init(MallGood mallGoods)
    {
        bool bShowItem = true;

        m_IsTimeType = false;

        // Read from the control on every Init, then narrowed in InitLabels.
        m_HasExperienceCard = this.cartCtl.HasExpericeCard;

        if (mallGoods != null)
        {
            Clear();

            // Without an entry for this good type, m_CartPrice keeps whatever it held before.
            if (this.cartCtl.CartPriceUtilDic != null && this.cartCtl.CartPriceUtilDic.ContainsKey(mallGoods.m_nType))
            {
                m_CartPrice = this.cartCtl.CartPriceUtilDic[mallGoods.m_nType];
            }

            m_IsTimeType = mallGoods.m_ItemInfo.IsEquip();

            m_mallGoods = mallGoods;
            m_mallGoods.m_bUseCoupon = true;

            goodsName.text = itemInfo.m_strName;

            InitLabels();

            MallUtil.SetTagIconForGoods(m_mallGoods, tagIcon, false);

            MallUtil.SetTagValue(m_mallGoods, m_vipNumArray,m_vipTagNumFirstPos,m_vipTagNumSecondPos);

			EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadIconFinish);

            // In the New package type, cloth items not flagged new are marked unavailable through
            // m_NoneRes.
            if (CommonValue.s_PackageType == Package_Type.New)
            {
                if (itemInfo.IsCloth() && !itemInfo.m_bIsNew)
                {
                    bShowItem = false;
                }
            }

            if (m_ItemDefineNode != null)
            {
                // Equip goods choose one price option; other goods get a quantity editor whose
                // changes call the control's Calculate.
                m_ItemDefineNode.gameObject.SetActive(!m_IsTimeType);

                if (!m_IsTimeType)
                {
                    m_ItemDefineNode.SetInfo(mallGoods, m_CartPrice, this.cartCtl.Calculate);
                }
            }

            UIUtils.SetActive(m_PriceNode, m_IsTimeType);

            UIUtils.SetActive(m_askForTip, !m_mallGoods.bCanDesire);
        }

        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(!bShowItem);
        }

        RefreshClothEffect(mallGoods);

        if (this.cartCtl != null)
        {
            this.cartCtl.AddToCartUnitDic(this);
        }
    }

    /// <summary>
    /// 释放goods的Icon资源
    /// </summary>
    public void ReleaseCartTexture()
    {
        // Releasing the icon needs both a good and its item info; without them only an error is
        // logged.
        if (m_mallGoods != null && m_mallGoods.m_ItemInfo != null)
        {
            if (m_EffectSign != null)
            {
                m_EffectSign.Hide();
            }

            IconLoader.ReleaseTexture(m_mallGoods.m_ItemInfo.m_strIcon, null);
        }
        else
        {
            Debug.LogError("CartUnit ReleaseCartTexture, m_mallGoods can not be null.");
        }
    }

    void OnDisable()
    {
        ReleaseCartTexture();
    }

    private void Clear()
    {
        goodsName.text = string.Empty;
        actualPrice.text = string.Empty;
        originPrice.text = string.Empty;
    }
 
    private void InitLabels()
    {
        // 购物车Label
        ConfigNumbersLabel();

        //体验卡
        bool bIsCloth = false;
        if (itemInfo!=null&&itemInfo.IsCloth() && SystemManager.SysMgr.IsExperienceClothType(itemInfo.m_anType[2]))
        {
            bIsCloth = true;
        }
        m_HasExperienceCard &= bIsCloth;

        m_HasExperienceCard &= ExperienceData.m_ExperienceCardInfo.m_HasUsedTime < SystemManager.SysMgr.m_ExperienceMaxUsedTime;

        if (m_CartPrice != null && m_CartPrice.ListCartPrice != null)
        {
            actualCount = m_CartPrice.ListCartPrice.Count;

            if (m_HasExperienceCard)
            {
                // Caps the shown slots at labelCount, or labelCount + 1 when the experience card
                // applies; with labelCount 3 and five options, the card case shows 4 slots and the
                // other shows 3.
                if (actualCount > labelCount + 1)
                {
                    actualCount = labelCount + 1;
                }
            }
            else if (actualCount > labelCount)
            {
                actualCount = labelCount;
            }

            CartPrice cartPrice = null;
            for (int i = 0; i < actualCount; ++i)
            {
                cartPrice = m_CartPrice.ListCartPrice[i];
                m_ListCartGoodsPrice[i].gameObject.SetActive(true);
                // The text is chosen by the option's m_Index, not by its slot, so the card option,
                // built with index 4, uses entry 4 of numbersLabel.
                m_ListCartGoodsPrice[i].LabelPrice.text = numbersLabel[cartPrice.m_Index];
                m_ListCartGoodsPrice[i].LabelPriceChoosed.text = numbersLabel[cartPrice.m_Index];
            }
        }

        for (int i = actualCount; i < m_ListCartGoodsPrice.Count; ++i)
        {
            m_ListCartGoodsPrice[i].gameObject.SetActive(false);
        }


        // Ticks the slot at the index stored in m_CheckedPrice before ShowPriceLabel reads the
        // ticked option back.
        ResetCheckedPrice(m_mallGoods.m_CheckedPrice);

        ShowPriceLabel();
    }

    private void ShowPriceLabel()
    {
        if (m_CartPrice != null && m_CartPrice.ListCartPrice != null)
        {
            for (int i = 0; i < actualCount; i++)
            {
                // The first ticked visible slot wins: its PriceType is reported if it changed, and
                // its option's sell index replaces m_nIndexInMap.
                if (m_ListCartGoodsPrice[i].CheckBoxPrice.isChecked)
                {
                    GetCheckedType(m_ListCartGoodsPrice[i].PriceType);
                    m_mallGoods.m_nIndexInMap = (uint)m_CartPrice.ListCartPrice[i].m_SellIndex;
                    break;
                }
            }

            // Shows ActualGP, the per-unit price CartPriceUtil last computed, not the count total.
            m_CartPrice.ActualGP.ToText(actualPrice, actualPrice.font, m_iconMB, m_iconMBbind, m_iconGlodCoin, 1.5f);
        }
    }

    private void GetCheckedType(byte priceType)
    {
        // The control is told only when the type differs from the one already stored on the good.
        if (m_mallGoods != null && m_mallGoods.m_CheckedPrice != priceType)
        {
            this.cartCtl.SetPriceChecked(m_mallGoods.m_nType, priceType);
        }
    }

    void OnActivate(bool activatied)
    {
        // Only activation reacts; unchecking a box does nothing here.
        if (activatied)
        {
            ShowPriceLabel();

            this.cartCtl.Calculate();
        }
    }

    void OnClickDelete()
    {
        // Deletes by good type, then recalculates the cart.
        this.cartCtl.DeleteCartGoods(GoodsId);
        cartCtl.Calculate();
    }

    private void ConfigNumbersLabel()
    {
        // 购物车Label
        numbersLabel = MallUtil.GetNumsLabel(m_mallGoods);
    }

    private void RefreshClothEffect(MallGood mallGood)
    {
        if (m_EffectSign != null)
        {
            if (mallGood != null)
            {
                CItemInfo item = mallGood.m_ItemInfo;

                m_EffectSign.Show(item);
            }
        }
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    void OnCellCreate(List<object> attachData)
    {
        // Expects the order in which CartGoodsList attached its data: the CartControl first, then
        // the UIDraggablePanel.
        cartCtl = (CartControl)attachData[0];

        UIDraggablePanel ctlPan = (UIDraggablePanel)attachData[1];

        m_DragContent.draggablePanel = ctlPan;
    }

    void OnCellShow(object refreshData)
    {
        MallGood mallGood = (MallGood)refreshData;

        if (mallGood != null)
        {
            Init(mallGood);
        }
    }
}
