using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Data.Tips;

/// <summary>
/// Shop screen for star-show items: sorting, category and name or attribute search, an avatar
/// preview, the guide steps and the exchange detail panel. It is rebuilt on every show or refresh
/// and torn down on hide.
/// </summary>
public class StarShowMallCtrl : UIMenuWnd , IOnSortHandle<SortType>,IUISearchHandler,IOnMallUICategoryHandle
{
    [SerializeField]
    OverlappedGrid m_Overlapped;
    [SerializeField]
    CreatePrefab m_PrefabMallSwitch;
    [SerializeField]
    UILabel m_LabelPlayerMB;
    [SerializeField]
    UILabel m_LabelPlayerMBind;
    [SerializeField]
    UILabel m_LabelPlayerGold;
    [SerializeField]
    UILabel m_LabelMedal;
    [SerializeField]
    UILabel m_LabelFashion;
    [SerializeField]
    UILabel m_SubMenuLabel;
    [SerializeField]
    UILabel m_SortLabel;
    [SerializeField]
    ShopExchangeDetial m_ExchangeDetial;
    [SerializeField]
    UISprite m_ArrowSprite;
    [SerializeField]
    GameObject m_GoLoadingPlayer;
    [SerializeField]
    MallUICategoryItem[] m_CategoryItems;
    [SerializeField]
    SortTypeItem[] m_SortTypeItems;
    [SerializeField]
    UIPlayerShow m_UIPlayerShow;
    [SerializeField]
    ItemCountPage m_Page;
    [SerializeField]
    StarShowGuideMgr m_StarShowGuideMgr;
    [SerializeField]
    Transform m_DockTL;
    [SerializeField]
    Transform m_DockBR;
    [SerializeField]
    CreatePrefab m_PrefabSearchUI;
    [SerializeField]
    MallButtonEnable m_MallButtonEnable;
    MallSwitchControl m_SwitchControl;
    MallUICategoryInfoFactory m_MallUICategoryInfoFactory;
    bool m_bIsPerparePlayer;
    PlayerBase m_Player = null;
    CItemInfo m_LastItemInfo = null;
    SearchUI m_SearchUI;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_starshow_mall;
        }
    }

    public ESerchUIUseAddress SerchUIUseAddress
    {
        get
        {
            return ESerchUIUseAddress.StarShowMall;
        }
    }

    public Transform DockTL
    {
        get
        {
            return m_DockTL;
        }
    }

    public Transform DockBR
    {
        get
        {
            return m_DockBR;
        }
    }

    #region Interface_MonoBehaviour

    /// <summary>
    /// 在第一帧更新前调用
    /// </summary>
    void Start()
    {
        // Registered once in Start, while _InitWnd runs on every show and refresh, so repeated
        // opens never register a second handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ExchangeItemRes, OnGetAgentInfoRes);
    }

    #endregion

    #region Interface_网络请求

    void OnGetAgentInfoRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_ExchangeItemRes resp = Msg as GameMsg_S2C_StarShow_ExchangeItemRes;
        if (resp != null)
        {
            // The tip key is built from the result code, so every code the server can send needs a
            // matching "StarShow_Exchange_<code>" tip entry.
            string tips = SystemTips.GetTipsContent("StarShow_Exchange_" + resp.m_ExchangeItemRes);
            TipsBoxMgr.ShowOKTipsBox(tips);
            // Only result 0 counts as success. Balances and the list are refreshed and the panel
            // is cleared and closed; any other code only shows the tip.
            if (resp.m_ExchangeItemRes == 0)
            {
                RefreshPlayerInfo();
                RefreshCurrent();
                m_ExchangeDetial.ClearExchangeDetial();
                m_ExchangeDetial.gameObject.SetActive(false);
            }
        }
    }

    #endregion

    #region Interface_UIMgr

    public override void OnShowWnd(WndData wndData)
    {
        // _InitWnd runs before the base show handler, so the list, balances and avatar are set up
        // before the base class handles the show.
        _InitWnd();
        base.OnShowWnd(wndData);
    }

    void _InitWnd()
    {
        // Sent on every show and every refresh, so listeners can receive it more than once per
        // open; it pairs with STAR_SHOW_MALL_CLOSE in OnHideWnd.
        Messenger.Broadcast("STAR_SHOW_MALL_OPEN");
        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.BuildeDic();
            m_StarShowGuideMgr.AddHideGuideDialogListener();
            m_StarShowGuideMgr.FinishiGuide(StarShowGuideStep.MallOpen);
        }
        if (m_ExchangeDetial != null)
        {
            m_ExchangeDetial.SetOnClose(OnCloseExchange);
        }
        // Steps before RefreshShopData and OnSort wire up the switch control, category factory and
        // handlers the list and tabs rely on. OnSort then sorts the fresh data and redraws the
        // grid.
        CreatePrefab();
        BuildMallUICategoryInfoFactory();
        SetCategoryItemHandle();
        SetSortTypeItemHandle();
        StarShowMallData.RefreshShopData();
        // Resets the sort to the default order on every open, which also sets the sort label and
        // hides the arrow.
        OnSort(SortType.SortType_Begin);
        if (m_ExchangeDetial != null)
        {
            m_ExchangeDetial.gameObject.SetActive(false);
        }
        if (m_MallButtonEnable != null)
        {
            // The button enabler receives a counting callback, so a tab can be judged by how many
            // goods of its types currently exist.
            m_MallButtonEnable.Init(m_MallUICategoryInfoFactory, (goodsType) =>
            {
                return StarShowMallData.GetGoodsListByTypeArr(goodsType).Count;
            });
        }
        RefreshPlayerInfo();
        // Started by name so that StopAllCoroutines in OnHideWnd can stop it if the window closes
        // mid-load.
        StartCoroutine("PreparePlayer");
    }

    public override void OnRefreshWnd()
    {
        _InitWnd();
        base.OnRefreshWnd();
    }

    void HideMall()
    {
        UIMgr.CloseUI(this);
    }

    public override void OnHideWnd()
    {
        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.RemoveHideGuideDialogListener();
            // If the guide is still in the mall stage when the window closes, the MallOpen step is
            // reverted so it can run again next time.
            if (StarShowData.IsGuidingMall())
            {
                m_StarShowGuideMgr.RevertGuide(StarShowGuideStep.MallOpen);
            }
        }
        Messenger.Broadcast("STAR_SHOW_MALL_CLOSE");

        // Coroutines stop before the avatar is destroyed, so a pending load or dress step never
        // touches a destroyed player.
        StopAllCoroutines();
        // Cleared so the next preview after reopening is not skipped as a repeat of the last item.
        m_LastItemInfo = null;
        if (m_GoLoadingPlayer != null)
        {
            m_GoLoadingPlayer.gameObject.SetActive(false);
        }
        if (m_ExchangeDetial != null)
        {
            m_ExchangeDetial.ClearExchangeDetial();
            m_ExchangeDetial.gameObject.SetActive(false);
        }
        if (m_UIPlayerShow != null)
        {
            m_UIPlayerShow.DestroyUIRoleCamera(m_Player);
        }

        if (m_Player != null)
        {
            // The field is cleared before destroying, so nothing that checks m_Player during
            // destruction sees a half-destroyed player.
            PlayerBase player = m_Player;
            m_Player = null;
            player.DestroyPlayerImmediate();
        }
        if (m_SearchUI != null)
        {
            m_SearchUI.ClearCacheData();
        }
        

        // Returning to ui_mydancegroup is not kept as the previous window once this one closes.
        if (PreWndID == UIFlag.ui_mydancegroup)
        {
            PreWndID = UIFlag.none;
        }
        base.OnHideWnd();
    }


    IEnumerator RevertPlayer()
    {
        // Each revert is stepped inside this coroutine, one frame per step, in the order body,
        // effect, cloth effect and vehicle.
        if (m_Player != null)
        {
            IEnumerator itor = m_Player.ReverBodyToNormalImageAsync();
            while (itor.MoveNext()) { yield return null; }
            itor = m_Player.RevertEffectAsync(false);
            while (itor.MoveNext()) { yield return null; }

            itor = m_Player.RevertClothEffectAsync();
            while (itor.MoveNext()) { yield return null; }
            // 如果召唤了宠物等载具的话，等其回复
            itor = m_Player.RevertVehicleAsync(false);
            while (itor.MoveNext()) { yield return null; }
        }
    }

    /// <summary>
    /// Started by name when a good is previewed: the earlier preview is undone, then the good in
    /// m_LastItemInfo goes on (a cloth in its slot, a vehicle ridden) and a shining jewel plays
    /// its action.
    /// </summary>
    IEnumerator ProcDressPlayer()
    {
        CItemInfo itemInfo = m_LastItemInfo;
        if (m_Player == null || itemInfo == null)
        {
            yield break;
        }
        IEnumerator itor = RevertPlayer();
        while (itor.MoveNext()) { yield return null; }
        if (itemInfo.IsCloth())
        {
            itor = m_Player.LoadBodyPartAsync(itemInfo.m_nType, (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_strAtlas + ".clh", itemInfo.ExcludeItems);
            while (itor.MoveNext()) { yield return null; }
        }
        else if (itemInfo.IsVehicle())
        {
            itor = m_Player.LoadVehicleAsync(itemInfo.m_nType, false);
            while (itor.MoveNext()) { yield return null; }
        }
        if (ShiningJewelryDataMgr.GetShiningJewelryName(itemInfo.m_nType) != null)
        {
            itor = ShowShiningJewelryAnimation(itemInfo);
            while (itor.MoveNext()) { yield return null; }
        }
    }

    void OnDownPackageCallBk()
    {
        PAutoUpdateLogic.DownloadPackage();
    }

    #endregion
    #region OnClick_Event
    void OnClick_SearchGoods()
    {
        if (m_SearchUI == null)
        {
            m_SearchUI = m_PrefabSearchUI.CreateItemPrefab<SearchUI>();
        }
        if (m_SearchUI != null)
        {
            m_SearchUI.gameObject.SetActive(true);
            m_SearchUI.SetHandler(this);
        }
    }

    /// <summary>
    /// Called on click close.
    /// </summary>
    void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }


    #endregion

    #region Request
    public void RequestPreviewEquip(uint itemID)
    {
        CItemInfo itemInfo = ItemDataMgr.GetByID(itemID);
        if (itemInfo != null)
        {

            // An old item on a new-package client needs extra resources, so the player is offered
            // the package download instead of a preview.
            if (!itemInfo.m_bIsNew && CommonValue.s_PackageType == Package_Type.New)
            {
                string tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, CommonValue.PackageSize);
                TipsBoxMgr.ShowYesNoTipsBox(tips, OnDownPackageCallBk);
            }
            else
            {
                if (itemInfo.IsEquip())
                {
                    // Badges other than the backboard part only show their intro text and are not
                    // put on the avatar.
                    if ((itemInfo.IsBadge() && (itemInfo.m_anType[2] != (int)ItemBadge_Part.Backboard)))
                    {
                        TipsBoxMgr.ShowOKTipsBox(itemInfo.m_strIntro);
                    }
                    else
                    {
                        // Clicking the same item again does nothing. A different item restarts the
                        // dress coroutine so only the newest choice is applied.
                        if (m_LastItemInfo != itemInfo)
                        {
                            m_LastItemInfo = itemInfo;
                            StopCoroutine("ProcDressPlayer");
                            StartCoroutine("ProcDressPlayer");
                        }
                    }
                }
            }
        }
        else
        {
            Debug.Log("Request Preview Equip Error: itemInfo is null, id = " + itemID);
        }
    }

    #endregion
    #region Player

    IEnumerator PreparePlayer()
    {
        // The flag is true for the whole load, including the frames spent waiting for the body.
        m_bIsPerparePlayer = true;
        // A player kept from an earlier open is reused, and only the UI camera view is created
        // again.
        if (m_Player == null)
        {
            IsShowPlayerLoading(true);
            m_Player = PlayerManager.CopyLogicDress(CommonLogicData.MainPlayer);
            IEnumerator itor = m_Player.CreatePhysics(false, PhysicsType.Player);
            while (itor.MoveNext())
            {
                yield return null;
            }
            Vector3 tempPos = m_Player.transform.position;
            // 将角色的位置移出屏幕范围，以免模糊遮挡Logo
            m_Player.transform.position = new Vector3(-10000, tempPos.y, tempPos.z);
            m_Player.CurrentStyle = PlayerStyleType.World;
            while (!m_Player.BodyCreated)
            {
                yield return null;
            }
        }
        if (m_UIPlayerShow != null)
        {
            m_UIPlayerShow.CreateUIPlayer(m_Player, new CameraLevel(CameraLevel.UIPlayer));
        }
        IsShowPlayerLoading(false);
        m_bIsPerparePlayer = false;
    }

    /// <summary>
    /// Ises the show player loading.
    /// </summary>
    /// <param name="isShow">If set to <c>true</c> is show.</param>
    void IsShowPlayerLoading(bool isShow)
    {
        if (m_GoLoadingPlayer != null)
        {
            m_GoLoadingPlayer.gameObject.SetActive(isShow);
        }
    }
    #endregion
    #region SortType
    void SetSortTypeItemHandle()
    {
        if (m_SortTypeItems != null)
        {
            SortTypeItem item = null;
            for (int i = 0; i < m_SortTypeItems.Length; i++)
            {
                item = m_SortTypeItems[i];
                if (item != null)
                {
                    item.RegistHandle(this);
                }
            }
        }
    }
    #endregion
    #region MallUICategoryInfoFactory
    void BuildMallUICategoryInfoFactory()
    {
        if (m_MallUICategoryInfoFactory == null)
        {
            m_MallUICategoryInfoFactory = new MallUICategoryInfoFactory();
        }
    }
    #endregion
    #region PlayerInfo
    void RefreshPlayerInfo()
    {
        PayInfo info = CommonLogic.GetMainPlayerPayInfo();
        if (info != null)
        {
            if (m_LabelPlayerMB != null)
            {
                m_LabelPlayerMB.text = info.PriceM.ToString();
            }
            if (m_LabelPlayerMBind != null)
            {
                m_LabelPlayerMBind.text = info.PriceMbind.ToString();
            }
            if (m_LabelPlayerGold != null)
            {
                m_LabelPlayerGold.text = info.PriceG.ToString();
            }
        }
        if (m_LabelFashion != null)
        {
            m_LabelFashion.text = CommonLogic.GetFashionValue().ToString();
        }
        if (m_LabelMedal != null)
        {
            m_LabelMedal.text = StarShowData.GetMedalCount().ToString();
        }
    }
    #endregion
    #region CategoryUI
    void SetCategoryItemHandle()
    {
        if (m_CategoryItems != null)
        {
            MallUICategoryItem item = null;
            for (int i = 0; i < m_CategoryItems.Length; i++)
            {
                item = m_CategoryItems[i];
                if (item != null)
                {
                    item.RegistHandle(this);
                }
            }
        }
    }
    #endregion
    private void RefreshCurrent()
    {
        if (m_Overlapped != null)
        {
            m_Overlapped.RefreshGrid(StarShowMallData.SortShopInfoList, this, m_Page);
        }
    }

    private void CreatePrefab()
    {
        m_SwitchControl = m_PrefabMallSwitch.CreateItemPrefab<MallSwitchControl>();
        if (m_PrefabMallSwitch != null)
        {
            m_SwitchControl.InitMallSwitch(this);
            m_SwitchControl.LoadingAni(false);
        }
    }

    #region Interface_ISearchHandler
    public void OnSearchName(string itemName)
    {
        // A whitespace-only name is ignored and the current list stays as it is.
        if (string.IsNullOrEmpty(itemName.Trim()))
        {
            return;
        }
        StarShowMallData.RefreshByName(itemName);
        RefreshCurrent();
    }

    public void OnSearchAttribute(EItemSearchFilter filter, byte nAttr)
    {
        // This guard covers only the refresh call. RefreshCurrent still runs when m_SearchUI is
        // null.
        if (m_SearchUI != null)
        StarShowMallData.RefreshByAttr(m_SearchUI.GetGoodsTypeBySearchType(filter), nAttr);
        RefreshCurrent();
    }

    public List<EItemSearchFilter> GetFilterList()
    {
        return new List<EItemSearchFilter>() 
        {
            EItemSearchFilter.HAIR,
            EItemSearchFilter.JACKET,
            EItemSearchFilter.PANT,
            EItemSearchFilter.SHOES,
            EItemSearchFilter.OTHER,
            EItemSearchFilter.HANDWING,
            EItemSearchFilter.TATTOO
        };
    }
    #endregion
    #region Interface_IOnMallUICategoryHandle
    public void OnMallUICategoryChange(MallUICategory type)
    {
        string tips = null;
        if (type == MallUICategory.All)
        {
            // 所有
            StarShowMallData.RefreshAllType();
            tips = SystemTips.GetTipsContent("Goods_All");
        }
        else
        {
            IMallUICategoryInfo info = m_MallUICategoryInfoFactory.GetMallUICategoryInfo(type);
            if (info != null)
            {
                // The list is narrowed to the category's goods types, and the category name
                // becomes the sub-menu label.
                StarShowMallData.RefreshSortList(info.GoodsTypes);
                tips = info.CategoryName.ToString();
            }
            else
            {
                // An unknown category leaves tips null, so the label is cleared and the list is
                // redrawn unfiltered by this call.
                Debug.LogError("IMallUICategoryInfo in not in factory,the type is : " + type);
            }
        }
        if (m_SubMenuLabel != null)
        {
            m_SubMenuLabel.text = tips;
        }

        RefreshCurrent();
    }
    #endregion
    #region Interface_ExchangeDetail
    public void ShowDetail(StarShowMallInfo m_Info)
    {
        if (m_ExchangeDetial != null)
        {
            m_ExchangeDetial.gameObject.SetActive(true);
            m_ExchangeDetial.InitExchangeDetial(m_Info, 0, MallType.StarShow, null);
        }
    }
    #endregion
    #region Interface_IOnSortHandle
    public void OnSort(SortType type)
    {
        StarShowMallData.CurSortType = type;
        StarShowMallData.SortByType();
        RefreshCurrent();
        if (m_ArrowSprite != null)
        {
            // The arrow direction comes from the enum name: names containing "up" show it
            // unrotated, names with "down" rotate it 180 degrees, and others hide it.
            // SortType_Price_UP, for example, points up.
            string tag = type.ToString().ToLower();
            bool isUp = tag.Contains("up");
            bool isDown = tag.Contains("down");
            if (isUp || isDown)
            {
                m_ArrowSprite.gameObject.SetActive(true);
                m_ArrowSprite.transform.localEulerAngles = isUp ? Vector3.zero : Vector3.back * 180;
            }
            else
            {
                // 默认不显示 箭头
                m_ArrowSprite.gameObject.SetActive(false);
            }
        }
        if (m_SortLabel != null)
        {
            m_SortLabel.text = GetTips(type);
        }
    }

    public void OnDragItem()
    {
        if (m_Page != null)
        {
            m_Page.ShowPage();
        }
    }
    #endregion

    #region Interface_SubMethod

    string GetTips(SortType type)
    {
        string tips = null;
        switch (type)
        {
            case SortType.SortType_Begin:
                tips = SystemTips.GetTipsContent("SortTypeDefault");
                break;
            case SortType.SortType_Price_UP:
            case SortType.SortType_Price_Down:
                tips = SystemTips.GetTipsContent("SortTypePrice");
                break;
            case SortType.SortType_Fashion_UP:
            case SortType.SortType_Fashion_Down:
                tips = SystemTips.GetTipsContent("SortTypeFashion");
                break;
        }
        return tips;
    }
    #endregion

    #region Operate_UI
    void OnClick_ItemBag()
    {
        UIMgr.ShowUISync(UIFlag.ui_itembag, this.UIID, null, this.UIID);
    }

    void OnClick_AllBtn()
    {
        if (m_MallButtonEnable != null)
        {
            m_MallButtonEnable.RefreshTab();
        }
    }

    void OnCloseExchange()
    {
        FinishStarShowGuide(StarShowGuideStep.ExchangeClose);
    }

    void FinishStarShowGuide(StarShowGuideStep step)
    {
        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.FinishiGuide(step);
        }
    }

    public void ShowItemGuide(Transform trans)
    {
        // The first list item carries the arrow for both the MallFristItem and ExchangeOpen steps.
        // The first step is shown now; during ExchangeOpen, MallFristItem is reverted instead.
        bool showItemGuide = StarShowData.CurGuideStep == StarShowGuideStep.MallFristItem;
        bool showExchangeOpen = StarShowData.CurGuideStep == StarShowGuideStep.ExchangeOpen;
        if (showItemGuide || showExchangeOpen)
        {
            if (m_StarShowGuideMgr != null)
            {
                FunctionGuideDock dock = m_StarShowGuideMgr.GetGuide(StarShowGuideStep.MallFristItem);
                if (dock != null)
                {
                    dock.m_TransGuideArrow = trans;
                }
                dock = m_StarShowGuideMgr.GetGuide(StarShowGuideStep.ExchangeOpen);
                if (dock != null)
                {
                    dock.m_TransGuideArrow = trans;
                }
                if (showItemGuide)
                {
                    m_StarShowGuideMgr.ShowCurGuide();
                }
                else
                {
                    m_StarShowGuideMgr.RevertGuide(StarShowGuideStep.MallFristItem);
                }
            }
        }
    }

    public void FinishGuide(StarShowGuideStep step, Transform trans)
    {
        if (m_StarShowGuideMgr != null)
        {
            FunctionGuideDock dock = m_StarShowGuideMgr.GetGuide(step);
            // A step finishes only when clicked from the same transform the guide arrow points at,
            // so items other than the guided one do not advance the guide.
            if (dock != null && dock.m_TransGuideArrow == trans)
            {
                m_StarShowGuideMgr.FinishiGuide(step);
            }
        }
    }

    #endregion

    #region Private Methods
    IEnumerator ShowShiningJewelryAnimation(CItemInfo itemInfo)
    {
        //decide animation name of world player
        string actionName = ShiningJewelryDataMgr.GetShiningJewelryName(itemInfo.m_nType);
        IEnumerator itor = null;
        if (m_Player.RoleStyle is PlayerWorldStyle)
        {
            PlayerWorldStyle style = (PlayerWorldStyle)m_Player.RoleStyle;
            // Plays once on the world-style role only; other role styles get no animation.
            itor = style.PrepareSingleAnition(actionName, WrapMode.Once, 2);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }
    #endregion
}
