/*
 * Runs the mall shopping-cart window. The static CallMallCart overloads fill the shared
 * MallCartData store, set flags for the mall lists that must be loaded, and open the window.
 * OnShowWnd then either asks the server for those goods lists or builds the cart at once;
 * OnGetGoodsResult builds it once the lists arrive. Building copies non-precious goods into
 * shoppingCartGoods, makes a CartPriceUtil for each goods, and Calculate sums them into the
 * original and actual totals. Paying runs OnClickPay, a confirmation, PayOff, OnBuyGoods and then
 * MallUtil.OnBuy. The buy, ask-for and send replies registered in Start close the window on
 * success.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Child;
using PrideLor.Client.Logic.Experience;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.VIP;

/// <summary>
/// 购物车容器
/// </summary>
public class CartControl : UIWnd
{
    /// <summary>
    /// 购物袋使用类型
    /// </summary>
    public enum CartType : byte
    {
        Default = 0, //默认
        SaveCurrent = 1, //当前值
        MyWish = 2, //我的愿望
        InfoCard = 3, //我心仪的
        Chat = 4, //聊天
        ItemBag = 5, //背包
        ChildDefault = 6,//少年版默认值
        ChildSaveCurrent = 7,//少年值当前值
        /// <summary>
        /// Members from here on get implicit values that count up from ChildSaveCurrent (Buy = 8,
        /// CartType_Lantern = 9 and so on), so inserting a member shifts the value of every member
        /// after it.
        /// </summary>
        Buy,
        CartType_Lantern,
        Consume,
        DanceStudio,
        E_MALL,
        Equip,
        Gift,
        Goods,
        Item,
        LanternStage,
        LoveLetter,
        MallCart_WishBox,
        Normal,
        PackageProp,
        ParlorAction,
        PrivilegeProp,
        Shop,
        Studio,
        Swim,
        VIP,
    }

    [SerializeField]
    Camera m_MainCamera;
    [SerializeField]
    UIDraggablePanel cartGoodsPanel;
    [SerializeField]
    CartGoodsList m_CartGoodsList;
    [SerializeField]
    UILabel totalOrgPrice;
    /// <summary>
    /// Also supplies its own font to GoodsPrice.ToText in Calculate.
    /// </summary>
    [SerializeField]
    UILabel totalActPrice;
    [SerializeField]
    UILabel m_TotalOwnPt;
    [SerializeField]
    UILabel m_TotalOwnBindPt;
    [SerializeField]
    UILabel m_TotalOwnGoldCoin;

    #region 赠送和求购

    /// <summary>
    /// presentCtl drives gifting and askForCtl drives asking for the goods. ReinitCartData
    /// re-initialises them only while their objects are active in the hierarchy.
    /// </summary>
    [SerializeField]
    GoodsPresent presentCtl;
    [SerializeField]
    GoodsPresent askForCtl;

    //购物界面赠送礼物和
    [SerializeField]
    GameObject presentAll;
    [SerializeField]
    GameObject askForAll;

    #endregion

    #region 新手引导

    //购物车窗口内，引导经过的坐标点
    [SerializeField]
    Transform m_NewGuidePayDock;

    [SerializeField]
    Transform m_NewGuidePayTL;

    [SerializeField]
    Transform m_NewGuidePayBR;

    #endregion

    #region 价格显示图标

    /// <summary>
    /// The three actual-price icons and the three original-price icons below go to the matching
    /// ToText call in Calculate.
    /// </summary>
    [SerializeField]
    UISprite m_iconActualMB;

    [SerializeField]
    UISprite m_iconActualMBbind;

    [SerializeField]
    UISprite m_iconActualGlodCoin;

    [SerializeField]
    UISprite m_iconOriginalMB;

    [SerializeField]
    UISprite m_iconOriginalMBbind;

    [SerializeField]
    UISprite m_iconOriginalGlodCoin;

    #endregion

    /// <summary>
    /// SetBtnState enables both buttons only while Calculate counts no experience goods in the
    /// cart.
    /// </summary>
    [SerializeField]
    UIImageButton m_BtnPresentAll;

    [SerializeField]
    UIImageButton m_BtnAskFor;

    /// <summary>
    /// Used to show the mall guide arrow on open and to finish the guide step after a successful
    /// purchase.
    /// </summary>
    [SerializeField]
    NewGuideMgr m_NewGuideMgr;

    /// <summary>
    /// Set in InitGoods. It decides whether the present and ask-for panels show, and which buy mode
    /// OnBuyGoods passes to MallUtil.OnBuy.
    /// </summary>
    private CartType cartType;

    //购物车数据，修改值同时修改MallCartData,关闭窗口时替换MallCartData
    private Dictionary<uint, MallGood> shoppingCartGoods = new Dictionary<uint, MallGood>();

    /// <summary>
    /// Keyed by goods id and filled through AddToCartUnitDic; a later unit for the same id replaces
    /// the earlier one. Clear empties it.
    /// </summary>
    private Dictionary<uint, CartUnit> cartGoodsUnits = new Dictionary<uint, CartUnit>();

    /// <summary>
    /// Stays null until InitCartPriceUtilData first runs, then holds one price helper per goods in
    /// shoppingCartGoods.
    /// </summary>
    private Dictionary<uint, CartPriceUtil> m_CartPriceUtilDic;

    /// <summary>
    /// Both totals are rebuilt from zero on every Calculate, so they always reflect the current
    /// helpers only.
    /// </summary>
    private GoodsPrice totalOriginPrice;
    private GoodsPrice totalActualPrice;

    /// <summary>
    /// Kept from OnShowWnd so OnGetGoodsResult can run the same initialization after the server
    /// sends the goods lists.
    /// </summary>
    private MallCartParam cartParam;

    /// <summary>
    /// Copied from the param only after InitGoodsByParam returns, so during that first build
    /// InitGoods still sees the previous value; that is why it also checks cartParam.IsRefreshData.
    /// </summary>
    private bool isRefreshData = false;

    /// <summary>
    /// Static, so CallMallCart can set them before the window exists. OnShowWnd reads them and
    /// Clear resets them to false.
    /// </summary>
    private static bool m_NeedChildMallData = false;
    private static bool m_NeedMallData = false;

    //已使用的体验次数，共计应再体验的次数
    private int m_ExperienceCount = 0;
    //是否拥有体验卡
    private bool m_HasExpericeCard = false;
    //是否要重置抵扣
    private bool m_NeedResetChecked;
    //创建订单时的vip状态，由于微信支付的时间较长，因此情况再次检测vip状态
    private bool m_IsVipBuy = false;

    // 需要获取预设的物品队列
    private List<string> m_IconNameList = new List<string>();

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_mallcart;
        }
    }

    public Dictionary<uint, MallGood> ShoppingCartGoods
    {
        get
        {
            return shoppingCartGoods;
        }
    }

    public Dictionary<uint, CartPriceUtil> CartPriceUtilDic
    {
        get
        {
            return m_CartPriceUtilDic;
        }
    }

    public bool HasExpericeCard
    {
        get
        {
            return m_HasExpericeCard;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_IconNameList.Clear();
        // VIP state is captured when the window opens. PayOff compares against it so a purchase
        // priced with a VIP discount is stopped if the status changed meanwhile.
        m_IsVipBuy = VIPData.Instance.VIPInfo.m_bValid;

        // A direct cast, so an ExData of another type throws InvalidCastException here.
        cartParam = (MallCartParam) wndData.ExData;
        // A server round trip is needed only when a flagged list is not loaded yet. For example, a
        // child item added through CallMallCart sets m_NeedChildMallData; if ChildShopData is not
        // loaded, type 5 is requested and building waits for OnGetGoodsResult. In that branch
        // isRefreshData is not updated.
        if ((!MallGoodsData.IsGoodsLoaded && m_NeedMallData) || (!ChildShopData.IsChildGoodsLoaded && m_NeedChildMallData))
        {
            //只有被刷新的商城才从服务器拉数据
            if (m_NeedMallData)
            {
                RequestMallGoods(0);
            }
            if (m_NeedChildMallData)
            {
                RequestMallGoods(5);
            }
        }
        else
        {
            InitGoodsByParam(cartParam);
            isRefreshData = cartParam.IsRefreshData;
        }
        ShowNewGuideArrow();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    /// <summary>
    /// Records the chosen price type both on the cart's MallGood and on its price helper; ids not
    /// in the cart are ignored by each step separately.
    /// </summary>
    public void SetPriceChecked(uint goodsID, byte priceType)
    {
        if (shoppingCartGoods.ContainsKey(goodsID))
        {
            shoppingCartGoods[goodsID].m_CheckedPrice = priceType;
        }
        if (m_CartPriceUtilDic != null && m_CartPriceUtilDic.ContainsKey(goodsID))
        {
            CartPriceUtil util = m_CartPriceUtilDic[goodsID];
            util.RefreshPrice(priceType);
        }
    }

    /// <summary>
    /// A null unit is ignored, and a unit for an id already present replaces the old one.
    /// </summary>
    public void AddToCartUnitDic(CartUnit newCartUnit)
    {
        if (newCartUnit != null)
        {
            if (cartGoodsUnits.ContainsKey(newCartUnit.GoodsId))
            {
                cartGoodsUnits[newCartUnit.GoodsId] = newCartUnit;
            }
            else
            {
                cartGoodsUnits.Add(newCartUnit.GoodsId, newCartUnit);
            }
        }
    }

    #region 购物车物品初始化
    /// <summary>
    /// The SaveCurrent kinds rebuild from the goods passed in the param; every other kind rebuilds
    /// from the shared MallCartData store.
    /// </summary>
    public void InitGoodsByParam(MallCartParam cartData)
    {
        if (cartData.CartType == CartType.SaveCurrent || cartData.CartType == CartType.ChildSaveCurrent)
        {
            //保持原状只刷新
            InitGoods(cartData.CartGoods, cartData.CartType);
        }
        else
        {
            InitGoods(MallCartData.Data, cartData.CartType);
        }
    }

    //购物车物品初始化
    private void InitGoods(Dictionary<uint, MallGood> cartGoods, CartType ct)
    {
        // The copy is required because ReinitCartData passes shoppingCartGoods itself; without it,
        // the Clear on the next line would empty the source before the loop reads it.
        Dictionary<uint, MallGood> orginGoods = new Dictionary<uint, MallGood>(cartGoods);
        shoppingCartGoods.Clear();
        bool showPreciousTips = false;
        foreach (var item in orginGoods)
        {
            // Precious goods never enter the cart. However many there are, a single tip is shown
            // after the loop.
            if (item.Value.IsPrecious)
            {
                showPreciousTips = true;
            }
            else
            {
                shoppingCartGoods.Add(item.Key, item.Value);
                // Icon names accumulate across builds. This list is emptied only in OnShowWnd and
                // ReleaseAllAtlas.
                m_IconNameList.Add(item.Value.m_ItemInfo.m_strIcon);
            }
        }
        //弹出窗口，说明购物车含有珍稀娃娃
        if (showPreciousTips)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mall_CanNotAddPreciousGoodsInCart"), null);
        }
        // Price choices are reset only after the window was closed once through OnClickClose and a
        // refresh is requested.
        if (m_NeedResetChecked)
        {
            if (isRefreshData || cartParam.IsRefreshData)
            {
                ClearGoodsChecked();
            }
        }
        cartType = ct;
        // Clear resets m_HasExpericeCard and the static load flags. It must run before the
        // experience-card check below, which sets the flag again.
        Clear();
        // Gifting and asking are offered only for the Default cart, and only while the HideForIos
        // switch is off.
        if (cartType == CartType.Default && !SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
        {
            presentAll.SetActive(true);
            askForAll.SetActive(true);
        }
        else
        {
            presentAll.SetActive(false);
            askForAll.SetActive(false);
        }
        PlayerBase myPlayer = CommonLogicData.MainPlayer;
        if (myPlayer != null && myPlayer.RoleItem.GetAllItemTotalCount(SystemManager.SysMgr.m_ExperienceCard) > 0)
        {
            m_HasExpericeCard = true;
        }
        // Order matters: the helpers are built with the fresh experience-card flag, then
        // RefreshCartUI runs Calculate over them.
        InitCartPriceUtilData();
        RefreshCartUI();
    }

    public void InitCartPriceUtilData()
    {
        if (shoppingCartGoods != null)
        {
            if (m_CartPriceUtilDic == null)
            {
                m_CartPriceUtilDic = new Dictionary<uint, CartPriceUtil>();
            }
            // Helpers are rebuilt from scratch, so goods removed since the last build leave no
            // stale helper behind.
            m_CartPriceUtilDic.Clear(); //先移除，再添加
            foreach (uint goodsid in shoppingCartGoods.Keys)
            {
                MallGood good = shoppingCartGoods[goodsid];
                if (good == null)
                {
                    continue;
                }
                // The helper starts from whatever price type was last stored on the goods, so an
                // earlier choice survives a rebuild unless ClearGoodsChecked reset it.
                byte defaultType = good.m_CheckedPrice; //默认选择面值或VIP折扣
                CartPriceUtil priceUtil = null;
                if (m_CartPriceUtilDic.ContainsKey(goodsid))
                {
                    priceUtil = m_CartPriceUtilDic[goodsid];
                    // Calculate is handed to every helper as its callback.
                    priceUtil.Init(good, defaultType, Calculate, m_HasExpericeCard);
                }
                else
                {
                    priceUtil = new CartPriceUtil();
                    priceUtil.Init(good, defaultType, Calculate, m_HasExpericeCard);
                    m_CartPriceUtilDic.Add(goodsid, priceUtil);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 删除CartUnit缓存
    /// </summary>
    /// <param name="goodsId"></param>
    public void DeleteCartGoods(uint goodsId)
    {
        // Removes the goods from the unit cache, the shared store, the cart and the price helpers,
        // then recomputes the totals.
        cartGoodsUnits.Remove(goodsId);
        MallCartData.Remove(goodsId);
        if (shoppingCartGoods.ContainsKey(goodsId))
        {
            //切换为原价
            shoppingCartGoods[goodsId].m_nIndexInMap = 1;
            shoppingCartGoods[goodsId].m_CheckedPrice = 0;
            shoppingCartGoods.Remove(goodsId);
        }
        if (m_CartPriceUtilDic.ContainsKey(goodsId))
        {
            m_CartPriceUtilDic.Remove(goodsId);
        }
        Messenger.Broadcast("CHILD_REFRESHCOUNT", MessengerMode.DONT_REQUIRE_LISTENER);
        RefreshCartUI();
    }

    /// <summary>
    /// Without a player or attributes the labels keep their current text, which after Clear is
    /// empty.
    /// </summary>
    public void ShowOwnMoney()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleAttr != null)
        {
            m_TotalOwnPt.text = player.RoleAttr.Pt.ToString();
            m_TotalOwnGoldCoin.text = player.RoleAttr.Money.ToString();
            m_TotalOwnBindPt.text = player.RoleAttr.PtBind.ToString();
        }
    }

    /// <summary>
    /// For each helper, the original total adds the origin price only when that price is a rebate
    /// and otherwise adds the actual price. Example: a rebated item with origin 100 and actual 80,
    /// plus a plain item at 50, gives an original total of 150 and an actual total of 130. Helpers
    /// with SellIndex 1000 are counted as experience goods.
    /// </summary>
    public void Calculate()
    {
        totalOriginPrice = new GoodsPrice();
        totalActualPrice = new GoodsPrice();
        m_ExperienceCount = 0;
        foreach (var priceUtil in m_CartPriceUtilDic.Values)
        {
            if (priceUtil.OriginGoodsPrice.IsRebate)
            {
                totalOriginPrice = totalOriginPrice + priceUtil.OriginGoodsPrice;
            }
            else
            {
                totalOriginPrice = totalOriginPrice + priceUtil.ActualGoodsPrice;
            }
            totalActualPrice = totalActualPrice + priceUtil.ActualGoodsPrice;
            if (priceUtil.SellIndex == 1000) //如果是体验的物品，计数
            {
                ++m_ExperienceCount;
            }
        }
        // 已使用，则需要禁用送礼、求礼按钮，不能进行分享、赠送
        SetBtnState(m_ExperienceCount == 0);
        totalOriginPrice.ToText(totalOrgPrice, totalOrgPrice.font, m_iconOriginalMB, m_iconOriginalMBbind, m_iconOriginalGlodCoin, 1.5f);
        totalActualPrice.ToText(totalActPrice, totalActPrice.font, m_iconActualMB, m_iconActualMBbind, m_iconActualGlodCoin, 1.5f);
    }

    /// <summary>
    /// Closing the window is the whole result handling for gifting, asking and buying.
    /// </summary>
    public void PayOffResult()
    {
        OnClickClose();
    }

    #region 购物车相关
    /// <summary>
    /// Registers handlers for the five server replies this window reacts to.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, OnGetGoodsResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_BUYRESULT, OnBuyResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_ASKFORRESULT, OnAskForResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_SENDRESULT, OnSendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALLAction_RefreshInfoRes, OnCartDataChanged);
    }

    /// <summary>
    /// Rebuilds the list first, then the totals and the owned money, and finally resets the scroll
    /// panel position.
    /// </summary>
    private void RefreshCartUI()
    {
        RefreshCartGoodsList();
        Calculate();
        ShowOwnMoney();
        cartGoodsPanel.ResetPosition();
    }

    //购物车免费，获取购物车的数据
    private void RequestMallGoods(byte goodType)
    {
        MsgSender.SendMsg<GameMsg_C2S_MallGoodsInfo>(delegate(GameMsg_C2S_MallGoodsInfo msg)
        {
            if (msg != null)
            {
                msg.nGoodType = goodType;
            }
        },
        GameMsgType.MSG_S2C_MALL_GETGOODSRESULT);
    }
    #endregion
    #region 购物车重置

    /// <summary>
    /// Resetting the static flags means a later open does not fetch from the server unless
    /// CallMallCart sets them again.
    /// </summary>
    private void Clear()
    {
        cartGoodsUnits.Clear();
        totalOriginPrice = new GoodsPrice();
        totalActualPrice = new GoodsPrice();
        totalActPrice.text = string.Empty;
        totalOrgPrice.text = string.Empty;
        m_TotalOwnPt.text = string.Empty;
        m_TotalOwnGoldCoin.text = string.Empty;
        m_TotalOwnBindPt.text = string.Empty;
        m_HasExpericeCard = false;
        m_NeedMallData = false;
        m_NeedChildMallData = false;
    }

    //清除Goods上的使用标记
    private void ClearGoodsChecked()
    {
        foreach (uint goodsId in shoppingCartGoods.Keys)
        {
            shoppingCartGoods[goodsId].m_CheckedPrice = 0;
            shoppingCartGoods[goodsId].m_nIndexInMap = 1;
        }
    }

    private void ReleaseAllAtlas()
    {
        foreach (var item in cartGoodsUnits)
        {
            item.Value.ReleaseCartTexture();
        }
        m_IconNameList.Clear();
    }
    #endregion
    #region 响应函数
    /// <summary>
    /// Marks that price choices should be reset the next time the cart is built with a refresh,
    /// then clears state, releases textures and tells listeners the cart count and guide arrow may
    /// have changed.
    /// </summary>
    private void OnClickClose()
    {
        m_NeedResetChecked = true;
        Clear();
        ReleaseAllAtlas();
        UIMgr.CloseUI(this);
        Messenger.Broadcast("CHILD_REFRESHCOUNT", MessengerMode.DONT_REQUIRE_LISTENER);
        Messenger.Broadcast("NewGuide_RefreshMall_NewGuideArrow", MessengerMode.DONT_REQUIRE_LISTENER);
    }
    #endregion
    #region 赠送和请求购买
    //购物车内的商品中，是否仍然含有不能请求购买的选项
    private bool IsCartGoodsCanAskfor()
    {
        foreach (var goodsId in shoppingCartGoods.Keys)
        {
            if (shoppingCartGoods[goodsId].bCanDesire == false)
            {
                return false;
            }
        }
        return true;
    }

    private void ShowCartAskforTips()
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_Cart_Contains_Cannot_Askfor"), null);
    }

    private void ShowCartSendTips()
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_Cart_Contains_Cannot_Send"), null);
    }

    private void OnClickAskFor()
    {
        if (IsCartGoodsCanAskfor() == false)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_Cart_Contains_Cannot_Askfor"), null);
            return;
        }
        // The panel is activated before its coroutine starts, and it receives the original total,
        // not the actual total.
        askForCtl.Activate();
        StartCoroutine(askForCtl.InitGoods(shoppingCartGoods, totalOriginPrice));
    }

    private void OnClickPresent()
    {
        if (IsCartGoodsCanAskfor() == false)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_Cart_Contains_Cannot_Send"), null);
            return;
        }
        presentCtl.Activate();
        StartCoroutine(presentCtl.InitGoods(shoppingCartGoods, totalOriginPrice));
        // The disclaimer tip opens after the present panel has already started initializing.
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_Present_Avoid_Responsibility"), null);
    }
    #endregion
    #region 购物
    /// <summary>
    /// An empty cart only shows a tip. For experience goods, the count already used plus the count
    /// in the cart must not exceed the configured maximum; for example, 2 used plus 2 in the cart
    /// against a maximum of 3 gives 4 &gt; 3 and stops the purchase.
    /// </summary>
    private void OnClickPay()
    {
        if (shoppingCartGoods.Count == 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_EmptyCart"), null);
        }
        else
        {
            if (m_ExperienceCount > 0) //如果是体验的物品，计数
            {
                if (ExperienceData.m_ExperienceCardInfo.m_HasUsedTime + m_ExperienceCount > SystemManager.SysMgr.m_ExperienceMaxUsedTime)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_ExperienceOver", string.Empty, SystemManager.SysMgr.m_ExperienceMaxUsedTime.ToString()), null);
                    return;
                }
                // Gathers the names of goods with SellIndex 100 that the experience card has
                // already used. If any are found, a tip lists them and no confirmation is shown.
                int duproutItemCount = 0;
                StringBuilder stb = new StringBuilder();
                foreach (var priceUtil in m_CartPriceUtilDic.Values)
                {
                    if(priceUtil.SellIndex == 100)
                    {
                        if (ExperienceData.m_ExperienceCardInfo.HasUsedItem(priceUtil.GoodsId))
                        {
                            // A separator is placed before every name except the first, which
                            // yields a list such as "A, B".
                            if(duproutItemCount != 0)
                            {
                                stb.Append(SystemTips.GetTipsContent("All_Comma"));
                            }
                            stb.Append(priceUtil.itemInfo.m_strName);
                            duproutItemCount++;
                        }
                    }
                }
                if(duproutItemCount > 0)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_ExperienceRepeatTips", string.Empty, stb.ToString()), null);
                }
                else 
                { 
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_SurePaying"), PayOff, null);
                }
            }
            else
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_SurePaying"), PayOff, null);
            }          
        }
    }

    //购买
    private void PayOff()
    {
        //如果vip状态有变化，改为原价，如果vip状态与微信支付之前一样直接支付
        if (VIPData.Instance.VIPInfo.m_bValid != m_IsVipBuy)
        {
            // After the OK the totals are recalculated. The stored state is updated, so the next
            // attempt proceeds under the new VIP status.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("MALL_VIPOVERDUE"), RefreshCartUI);
            m_IsVipBuy = VIPData.Instance.VIPInfo.m_bValid;
            return;
        }
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player == null)
        {
            Debug.LogError("CartControl PayOff, NewPlayer can not be null.");
            return;
        }
        // The player's wallet is packed in the order Pt, Money, PtBind. PayUtility.OnPayOff
        // receives it with the actual total and both callbacks.
        GoodsPrice userPrice = new GoodsPrice(player.RoleAttr.Pt, player.RoleAttr.Money, player.RoleAttr.PtBind);
        PrideLor.Client.Logic.Mall.PayUtility.OnPayOff(totalActualPrice, userPrice, QueryWhetherNeedCharge, OnBuyGoods);
    }

    /// <summary>
    /// The shared store is cleared before the window closes, so reopening the cart starts empty.
    /// </summary>
    private void PaySuccess()
    {
        //更换门票、体验用的清理购物车
        MallCartData.Clear();
        PayOffResult();
    }

    /// <summary>
    /// Any non-equipment coupon goods with a positive change percent and a non-zero patch price
    /// aborts the whole purchase with a config tip. Otherwise every cart goods goes into the bill.
    /// </summary>
    private void OnBuyGoods(object o)
    {
        GoodsBill bill = new GoodsBill();
        foreach (var item in shoppingCartGoods.Values)
        {
            if (!item.m_ItemInfo.IsEquip() && MallUtil.IsCoupon(item) && item.m_nUseChangePercent > 0)
            {
                if (item.m_nPatchPrice1 > 0 || item.m_nPatchPrice2 > 0)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_Config_Eoor", item.m_ItemInfo.m_strName), null);
                    return;
                }
            }
            bill.Add(item);
        }
        // Buy mode follows the cart kind: 1 for SaveCurrent, 4 for ChildSaveCurrent, and 0 for
        // every other kind.
        if (cartType == CartType.SaveCurrent)
        {
            MallUtil.OnBuy(bill, 1);
        }
        else if (cartType == CartType.ChildSaveCurrent)
        {
            MallUtil.OnBuy(bill, 4);
        }
        else
        {
            MallUtil.OnBuy(bill, 0);
        }
    }
    #endregion
    #region 网络请求
    private void OnGetGoodsResult(GameMsgBase msg)
    {
        // The requested goods lists have arrived, so the build deferred by OnShowWnd runs now with
        // the stored param.
        InitGoodsByParam(cartParam);
    }

    private void OnBuyResult(GameMsgBase msg)
    {
        GameMsg_S2C_MallMallBuyResult res = msg as GameMsg_S2C_MallMallBuyResult;
        if (res != null)
        {
            // Result 0 is success. The mall guide step is finished if active, and the cart closes
            // after the OK.
            if (res.nResult == 0)
            {
                if (NewGuideData.m_GuideStepComplete == false && NewGuideData.m_NewGuideStep == NewGuideStep.Mall)
                {
                     //使用m_NewGuideMgr完成引导
                    m_NewGuideMgr.FinishiGuide(NewGuideStep.Mall, (byte)OpenWindowType.BuyItem);
                }
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_Pay_OK"), PaySuccess);
                Messenger<uint>.Broadcast("QuestFunction", 5, MessengerMode.DONT_REQUIRE_LISTENER);
                           
            }
            else if (res.nResult == 4)
            {
                // Result 4 leads to the recharge prompt instead of an error tip.
                QueryWhetherNeedCharge();
            }
            else if("MALL_TRANSFORM_BUY".Equals(res.strReturn))
            {
                // This return string is handled like success: the cart is cleared and closed after
                // the OK. Any other failure shows the server text and leaves the window open.
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.strReturn), PaySuccess);
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.strReturn), null);
            }
        }
    }

    private void OnAskForResult(GameMsgBase msg)
    {
        GameMsg_S2C_MallMallAskForResult res = msg as GameMsg_S2C_MallMallAskForResult;
        if (res != null)
        {
            // On success the panel is notified and the window closes before the shared store is
            // cleared. The server's text tip is shown whatever the result.
            if (res.nResult == 0)
            {
                askForCtl.SendResult();
                PayOffResult();
                MallCartData.Clear();
            }
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.strReturn), null);
        }
    }

    private void OnSendResult(GameMsgBase msg)
    {
        GameMsg_S2C_MallMallSendResult res = msg as GameMsg_S2C_MallMallSendResult;
        if (res != null)
        {
            if (res.nResult == 0)
            {
                presentCtl.SendResult();
                PayOffResult();
                MallCartData.Clear();
            }
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.strReturn), null);
        }
    }

    private void QueryWhetherNeedCharge()
    {
        string content = SystemTips.GetTipsContent("Goods_AskForCharge");
        string yesStr = SystemTips.GetTipsContent("All_Recharge");
        TipsBoxMgr.ShowYesNoTipsBox(content, yesStr, AskForCharge, null);
    }

    /// <summary>
    /// Recharge opens only when both the function switch and the system setting allow it.
    /// </summary>
    private void AskForCharge()
    {
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            MainLogic.RequestRecharge();
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"), null);
        }
    }
    #endregion
    #region 静态函数
    /// <summary>
    /// Replaces the shared store with the given ids. Child clothes and props go to the child store
    /// and set the child flag; other items set the mall flag. Ids not found in item data are
    /// skipped, and a null list opens an empty cart.
    /// </summary>
    public static void CallMallCart(CartType type, List<uint> itemList)
    {
        MallCartData.Clear();
        if (itemList != null)
        {
            for (int i = 0, count = itemList.Count; i < count; i++)
            {
                CItemInfo item = ItemDataMgr.GetByID(itemList[i]);
                if (item != null)
                {
                    if (item.IsChildCloth() || item.IsChildProps())
                    {
                        MallCartData.AddChild(itemList[i]);
                        m_NeedChildMallData = true;
                    }
                    else
                    {
                        MallCartData.Add(itemList[i]);
                        m_NeedMallData = true;
                    }
                }
            }
        }
        MallCartParam param = new MallCartParam();
        param.CartType = type;
        param.IsRefreshData = true;

        UIMgr.ShowUISync(UIFlag.ui_mallcart, param);
    }

    /// <summary>
    /// Copies each key and value pair into the store without setting any load flag, and opens with
    /// IsRefreshData false so earlier price choices are kept.
    /// </summary>
    public static void CallMallCart(CartType type, Dictionary<uint, uint> itemDict)
    {
        MallCartData.Clear();
        foreach (KeyValuePair<uint, uint> kP in itemDict)
        {
            MallCartData.Add(kP.Key, kP.Value);
        }
        MallCartParam param = new MallCartParam();
        param.CartType = type;
        param.IsRefreshData = false;

        UIMgr.ShowUISync(UIFlag.ui_mallcart, param);
    }

    /// <summary>
    /// Leaves the shared store untouched and only flags the child list for loading.
    /// </summary>
    public static void CallMallCart(CartType type)
    {
        m_NeedChildMallData = true;
        MallCartParam param = new MallCartParam();
        param.CartType = type;
        param.IsRefreshData = true;

        UIMgr.ShowUISync(UIFlag.ui_mallcart, param);
    }
    #endregion

    /// <summary>
    /// Checks every cart goods against current goods data. Ids no longer found are removed, and
    /// goods for which IsGoodsChanged returns false are replaced by the fetched object under its
    /// m_nType key. The removals and replacements are collected first because changing a dictionary
    /// during foreach throws. The cart is then rebuilt.
    /// </summary>
    public void OnCartDataChanged(GameMsgBase msg)
    {
        GameMsg_S2C_MALLAction_RefreshInfoRes gmr = msg as GameMsg_S2C_MALLAction_RefreshInfoRes;
        if(gmr != null)
        {
            List<uint> needDelList = new List<uint>();
            List<MallGood> refreshList = new List<MallGood>();
            MallGood oldGood = null;
            foreach (KeyValuePair<uint, MallGood> goodsItemKp in shoppingCartGoods)
            {
                oldGood = MallGoodsData.GetMallGoods(goodsItemKp.Key);
                if (oldGood == null)
                {
                    needDelList.Add(goodsItemKp.Key);
                    continue;
                }
                if (!oldGood.IsGoodsChanged(goodsItemKp.Value))
                {
                    refreshList.Add(oldGood);
                }
            }
            if(shoppingCartGoods != null)
            {
                if (needDelList.Count > 0)
                {
                    for (int i = 0, goodsDelCount = needDelList.Count; i < goodsDelCount; i++)
                    {
                        shoppingCartGoods.Remove(needDelList[i]);
                    }
                }
                if (refreshList.Count > 0)
                {
                    for (int i = 0, needRefreshCount = refreshList.Count; i < needRefreshCount; i++)
                    {
                        MallGood good = refreshList[i];
                        if (good != null)
                        {
                            shoppingCartGoods[good.m_nType] = good;
                        }
                        else
                        {
                            Debug.LogError("CartControl OnCartDataChanged failed.MallGood can not be null.");
                        }
                        
                    }
                }
            }
            ProcRefreshCartData();
        }
    }


    private void RefreshCartGoodsList()
    {
        if (m_CartGoodsList!= null)
        {
            m_CartGoodsList.InitCartList();
        }
    }

    private void ProcRefreshCartData()
    {
        StartCoroutine(ReinitCartData());
    }

    private IEnumerator ReinitCartData()
    {
         // Rebuilds from shoppingCartGoods itself, which relies on the copy InitGoods makes before
         // clearing.
         InitGoods(shoppingCartGoods, cartType); 
       
        // Waits two frames before refreshing the open gift or ask-for panel with the new actual
        // total. Each panel's initializer is stepped by hand, one yield per step, so the panels
        // update one after the other.
        yield return null;
        yield return null;
        IEnumerator itor = null;
        if ((askForCtl != null) && askForCtl.gameObject.activeInHierarchy)
        {
            itor = askForCtl.InitGoods(shoppingCartGoods, totalActualPrice);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
       

        if ((presentCtl != null) && presentCtl.gameObject.activeInHierarchy)
        {
            itor = presentCtl.InitGoods(shoppingCartGoods, totalActualPrice);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

    }

    private void ShowNewGuideArrow()
    {
        // The arrow shows only while the mall guide step is the current, incomplete step and a
        // guide manager is assigned.
        if (NewGuideData.m_GuideStepComplete == false && NewGuideData.m_NewGuideStep == NewGuideStep.Mall && m_NewGuideMgr != null)
        {
            m_NewGuideMgr.ShowCurNewGuide();
        }
    }

    //设置购物车按钮是否为可用状态
    private void SetBtnState(bool isActive)
    {
        m_BtnPresentAll.isEnabled = isActive;
        m_BtnAskFor.isEnabled = isActive;
    }
}
