/*
 * Shows one item in the child bag grid: InitItem stores a CItemBase and RefreshItem updates its
 * icon, forbid and new markers, renewal or detail button, cooldown overlay, tip side and selection
 * state. Most markers depend on the ChildBagCtrl passed in SetOverlappedItemCtrl; without it, no
 * buttons show and the item is never marked new. While a cooldown runs, Update polls the remaining
 * time each frame. Clicks go to the controller, and renewal asks for confirmation before adding
 * the item to the cart.
 */
using UnityEngine;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Logic.Child;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.CoolDownData;
using PrideLor.Client.Logic.Tips;
/// <summary>
/// Item_孩子背包
/// </summary>
public class ChildBag_Item : OverlappedItemBase
{
    [SerializeField]
    GlobUI_GoodsItem m_Item = null;

    [SerializeField]
    PlayMakerFSM m_ItemFSM = null;

	[SerializeField]
	GameObject m_buttonDetail = null;

	[SerializeField]
	GameObject m_buttonRenewal = null;

	[SerializeField]
	GameObject m_GoCoolDown = null;

	[SerializeField]
	UISprite m_SpriteCoolDown = null;

    # region 按钮变灰色

    [SerializeField]
    GameObject m_BtnHasEquip = null;

	#endregion

    # region 是否是新道具

    [SerializeField]
    GameObject m_SignNew = null;

	#endregion

    [SerializeField]
    ItemTips_ViewCtrl m_TipsViewCtrl = null;

    [SerializeField]
    GameObject m_GoForbid = null;

    CItemBase m_ItemBase = null;
    #region 冷却时间相关变量
    /// <summary>
    /// While m_bNeedCooldown is true, Update re-reads the remaining time for m_nItemCoolDownType
    /// every frame.
    /// </summary>
    bool m_bNeedCooldown = false;
    int m_CooldownTime = 0;
    ushort m_nItemCoolDownType = 0;
    #endregion

    ChildBagCtrl m_BagCtrl = null;

    public CItemBase ItemBase
    {
        get
        {
            return m_ItemBase;
        }
    }

    public override void DestroyItem()
    {

    }

    public override void OnHideItem()
    {

    }

    public override void InitItem(object data)
    {
        m_ItemBase = data as CItemBase;

        RefreshItem();
    }

    public override void RefreshItem()
    {
        if(m_ItemBase != null)
        {
            if (m_Item != null && m_ItemBase.m_ItemInfo != null)
            {
                m_Item.InitGlobItem(m_ItemBase.ItemInfo.m_nType, m_ItemBase.Count, m_ItemBase.m_nMatune);
            }

			//是否显示没购买的标识
			bool isNew = false;
			if(m_BagCtrl != null)
			{
				// The forbid marker is shown exactly when the controller says the item should not
				// show its buttons.
				UIUtils.SetActive(m_GoForbid, m_BagCtrl.NeedShow(m_ItemBase) ? false : true);
                isNew = m_BagCtrl.CheckNew(m_ItemBase);
			}
			UIUtils.SetActive(m_SignNew, isNew);

            //刷新按钮
            RefreshDetailAndReneval();
			//刷新冷却
			RefreshCoolDown();
			//刷新Tips
			RefrshItemTips();
			//刷新选中标记
			RefreshSelectLogo();
        }
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        m_BagCtrl = ctrl as ChildBagCtrl;
    }

    void Update()
    {
        //判断是否需要计算CD时间
        if (m_bNeedCooldown)
        {
            m_CooldownTime = CoolDownData.GetCoolDownTime(m_nItemCoolDownType);
            SetCoolDownSprite(m_CooldownTime);
        }

    }

    /// <summary>
    /// 设置Cooldown时间
    /// </summary>
    /// <param name="time">剩余时间</param>
    void SetCoolDownSprite(float time)
    {
		if(m_ItemBase != null && m_ItemBase.ItemInfo != null)
		{
			if (time > 0)
			{
				// The remaining share is cut to two decimals, so 7 of 20 gives 0.35 and 1 of 30
				// gives 0.03.
				float cooldownSpace = time / m_ItemBase.ItemInfo.m_nCooldownTime;
				cooldownSpace = (int)(cooldownSpace * 100f);
				cooldownSpace *= 0.01f;


				m_SpriteCoolDown.fillAmount = cooldownSpace;
			}
			else
			{
				// A remaining time of zero or less hides the overlay and stops the polling in
				// Update.
				CloseCoolDown();
			}
		}
    }

    void OnClickRenewal()
    {
        if (m_ItemBase != null)
        {
            TipsBoxMgr.ShowYesNoTipsBox(m_ItemBase.ItemInfo.m_strIntro, SystemTips.GetTipsContent("All_Renewal"), AddMeToCart);
        }
    }

    void AddMeToCart()
    {
        // The cart receives a one-element list holding the item's type ID.
        CartControl.CallMallCart(CartControl.CartType.Item, new System.Collections.Generic.List<uint>() { m_ItemBase.ItemInfo.m_nType });
    }

    void CloseCoolDown()
    {
        m_GoCoolDown.SetActive(false);
        m_bNeedCooldown = false;
    }

    void OnClickDetail()
    {
        m_TipsViewCtrl.ShowTips();
    }

    void OnClickHideTips()
    {
        m_TipsViewCtrl.HideTips();
    }

	void RefreshDetailAndReneval()
	{
		if(m_ItemBase == null || m_ItemBase.ItemInfo == null)
		{
			return;
		}

        //判断是否需要显示按钮
        bool needShow = m_BagCtrl != null ? m_BagCtrl.NeedShow(m_ItemBase) : false;

        bool buttonRenewalState = true;
        
        // Equipment with a negative m_nMatune shows the detail button instead of renewal; when
        // needShow is false both are hidden.
        if(m_ItemBase.ItemInfo.IsEquip() && m_ItemBase.m_nMatune < 0)
        {
			buttonRenewalState = false;
        }

		m_buttonRenewal.SetActive(buttonRenewalState && needShow);
		m_buttonDetail.SetActive(!buttonRenewalState && needShow);
	}

    void RefreshCoolDown()
    {
        if (m_ItemBase == null || m_ItemBase.m_ItemInfo == null)
        {
            CloseCoolDown();
        }
        else if (!m_ItemBase.IsExpandable())
        {
            CloseCoolDown();
        }
        else
        {
            //第一次展示的时候
            m_nItemCoolDownType = m_ItemBase.m_ItemInfo.m_nCoolDownTag;
            m_CooldownTime = CoolDownData.GetCoolDownTime(m_ItemBase.m_ItemInfo.m_nCoolDownTag);
            if (m_CooldownTime > 0)
            {
                SetCoolDownSprite(m_CooldownTime);
                m_GoCoolDown.SetActive(true);
                m_bNeedCooldown = true;
            }
            else
            {
                CloseCoolDown();
            }
        }
    }

    void RefrshItemTips()
    {
        string tips = null;
        // Items at index 0, 3, 6 and so on use the right-side tip, and all others use the
        // left-side tip.
        bool isRight = CurIndex % 3 == 0 ? true : false;
        if (m_ItemBase != null && m_ItemBase.ItemInfo != null)
        {
            tips = m_ItemBase.ItemInfo.m_strIntro;
        }

        if (m_TipsViewCtrl != null)
        {
            if (isRight)
            {
                m_TipsViewCtrl.SetRightTips(tips);
            }
            else
            {
                m_TipsViewCtrl.SetLeftTips(tips);
            }
        }
        else
        {
            Debug.LogError("ItemBag_Item RefrshItemTips,m_TipsViewCtrl can not be null.");
        }
    }

	/// <summary>
	/// 刷新选中标记
    /// 针对于装备类型道具判断
	/// </summary>
	void RefreshSelectLogo()
	{
		// Only child cloth items that the controller reports as being tried on get "gouxuan";
		// every other case sends "buxuan".
		if(m_ItemBase != null && m_ItemBase.IsChildCloth())
		{
			if(m_BagCtrl != null && m_BagCtrl.GetFittingEquitState(m_ItemBase))
			{
				m_ItemFSM.SendEvent("gouxuan");
			}
			else
			{
				m_ItemFSM.SendEvent("buxuan");
			}
		}
		else
		{
			m_ItemFSM.SendEvent("buxuan");
		}
	}

    void RefreshIsNew()
    {
    }

    void OnClickItem()
    {
        if (m_BagCtrl != null)
        {
            m_BagCtrl.ClickItemRes(this);
        }
    }

    public void ClearItemData()
    {
        m_ItemBase = null;
        
        m_bNeedCooldown = false;
        m_CooldownTime = 0;
        m_nItemCoolDownType = 0;
    }
}
