/*
 * Shows one mall good inside a grid cell and handles the clicks on it. InitGoodItem loads the icon
 * asynchronously, lays out price and currency icons by pay type, and sets up the pop buttons (buy,
 * desire, precious info). These pop buttons are shown and hidden through a PlayMaker state
 * machine. The undress and detail icons appear only while this good matches the mall control's
 * clicked goods. The owning UIMallControl, set with SetMallControl, receives dress, undress, buy
 * and desire requests and the new-player guide steps. DestroyGoodItem releases the icon texture
 * and clears the good so the cell can be reused.
 */
using UnityEngine;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Guide;

public class MallGoodsItem : MonoBehaviour
{
    // --------------------------------------变量定义--------
    #region 界面组件变量定义
    [SerializeField]
    UILabel m_labelTitle;           // 服装标题
    [SerializeField]
    UITexture m_iconGoods;          // 服装图片
    [SerializeField]
    GameObject m_LoadingTexture;
    [SerializeField]
    UISprite m_iconTag;             // 服装标签
    [SerializeField]
    UISprite[] m_vipNumArray;
    /// <summary>
    /// Local positions passed to MallUtil.SetTagValue for placing the VIP tag digits.
    /// </summary>
    [SerializeField]
    Vector3 m_vipTagNumFirstPos = Vector3.zero;
    [SerializeField]
    Vector3 m_vipTagNumSecondPos = Vector3.zero;

    [SerializeField]
    GameObject m_iconRebate;        // 打折贝壳
    [SerializeField]
    GameObject m_iconMB;            // 贝壳
    [SerializeField]
    GameObject m_iconGlodCoin;      //金币
    [SerializeField]
    GameObject m_iconMBind;         //绑定贝壳

    [SerializeField]
    GameObject m_GoValue1;
    [SerializeField]
    GameObject m_GoValue2;

    [SerializeField]
    UILabel m_labelValue1;
    [SerializeField]
    UILabel m_labelValue2;

    [SerializeField]
    GameObject m_btnUndress;        // 脱下服装按钮
    [SerializeField]
    GameObject m_btnDetail;         // 服装详细信息
    [SerializeField]
    PlayMakerFSM m_FSMPopGroup;     // 只针对了这个状态机来控制按钮显示隐藏的动画播放。不要把例外按钮加入进这个状态机，需要随时显示
    [SerializeField]
    GameObject m_btnBuy;            // 服装购买按钮（Pop模块）
    [SerializeField]
    GameObject m_btnDesire;         // 服装心愿按钮（Pop模块）
    [SerializeField]
    GameObject m_btnPreciousInfo;   // 服装珍品信息（Pop模块）

    [SerializeField]
    Texture2D m_DefaultTexture;     // 默认服装图片
    [SerializeField]
    GameObject m_NoRes;             // 未拥有资源标，用于时装
    [SerializeField]
    Transform m_NewGuideItemDock;   // 新手指引目标点
    [SerializeField]
    Transform m_NewGuideItemDockTL; // 新手指引目标点左上
    [SerializeField]
    Transform m_NewGuideItemDockBR; // 新手指引目标点右下
    [SerializeField]
    Transform m_NewGuideBuyDock;    // 新手指引目标点
	[SerializeField]
	ItemTips_ViewCtrl m_TipsViewCtrl;//服装介绍

    [SerializeField]
    UIClothEffectSign m_EffectSign;

    #endregion

    // Original Pop/UnPop Position
    Vector3 mOriLabelVal2Pos = Vector3.zero;
    /// <summary>
    /// These positions are cached once in Awake; InitCoinLabel moves the price objects for some
    /// goods and puts them back here first, so a reused cell starts from its designed layout.
    /// </summary>
    Vector3 mOriIconMBPos = Vector3.zero;
    Vector3 mOriIconMBbindPos = Vector3.zero;
    Vector3 mOriIconGlodCoinPos = Vector3.zero;
    Vector3 m_OriIconGoodsPos = Vector3.zero;

    /// <summary>
    /// Null until the first InitGoodItem and again after DestroyGoodItem; ItemInfo, GoodsPrice and
    /// most handlers read it without a null check.
    /// </summary>
    MallGood m_mallGood = null;         // 当前服装数据
    UIMallControl m_UIMallCtrl;      // 管理者

    #region 读写变量
    public PrideLor.Client.Data.Item.CItemInfo ItemInfo
    {
        get
        {
            return m_mallGood.m_ItemInfo;
        }
    }

    public MallGood GoodsData
    {
        get
        {
            return m_mallGood;
        }
    }
    #endregion

    // ----------------------------函数定义------------
    #region 界面生命周期
    void Awake()
    {
        mOriLabelVal2Pos = m_GoValue2.transform.localPosition;

        mOriIconMBPos = m_iconMB.transform.localPosition;
        mOriIconMBbindPos = m_iconMBind.transform.localPosition;
        mOriIconGlodCoinPos = m_iconGlodCoin.transform.localPosition;

        m_OriIconGoodsPos = m_iconGoods.transform.localPosition;

        // The loading spinner sits on the icon's position, offset by -3 on z; InitCoinLabel keeps
        // it there whenever the icon moves.
        m_LoadingTexture.transform.localPosition = m_iconGoods.transform.localPosition + new Vector3(0.0f, 0.0f, -3.0f);
    }
    void Start()
    {
        // 控制字体
        GlobalFunc.SetFont(gameObject);
    }

    void OnDestroy()
    {
        // Frees the icon texture when the cell object goes away.
        DestroyGoodItem();
    }
    #endregion

    #region 外部接口
    public void SetMallControl(UIMallControl mallCtrl)
    {
        m_UIMallCtrl = mallCtrl;
    }

    public void InitGoodItem(MallGood refreshData, bool showRightTips)
    {
        if (null == refreshData)
        {
            return;
        }
        // 同一个商品不需要再重刷了
        if (m_mallGood != refreshData)
        {
            // A different good triggers a full rebuild; the same instance only refreshes the
            // buttons, since the clicked goods may have changed. A null good leaves the cell as it
            // is.
            InitGoodItemSelf(refreshData, showRightTips);
        }
        else
        {
            _RefreshAllButton();
        }
    }

    public void DestroyGoodItem()
    {
        if (null != m_mallGood)
        {
            if (m_EffectSign != null) m_EffectSign.Hide();

            // The default texture is set before the release, so the cell no longer shows a texture
            // that was handed back.
            SetToDefaultMallItem();

			// Released with the same callback used for loading, so a load still pending for this
			// cell no longer calls back here.
			IconLoader.ReleaseTexture(m_mallGood.m_ItemInfo.m_strIcon, CallBackLoadIconFinish);
            // Cleared so the next InitGoodItem is treated as a new good and rebuilds in full.
            m_mallGood = null;
        }
    }

    public void RefreshGoodItem()
    {
        _RefreshAllButton();
    }
    #endregion

    #region 界面响应

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    private void CallBackLoadIconFinish(string strResName)
    {
        if (null != m_iconGoods)
        {
            Texture itemTex = IconLoader.GetTexture(strResName);
            if (itemTex != null)
            {
                m_iconGoods.mainTexture = itemTex;
                // The icon is scaled to the texture's pixel size, e.g. a 128x96 texture gives
                // scale (128, 96, 1).
                m_iconGoods.transform.localScale = new Vector3(itemTex.width, itemTex.height, 1);
            }
            else
            {
                // A missing texture falls back to the default image; the spinner is hidden in
                // either case.
                SetToDefaultMallItem();
                Debug.Log("Texture: " + strResName + " not exist");
            }
            // 关闭加载动画
            EnableLoadingTexture(false);
        }
    }

    private void InitGoodItemSelf(MallGood mg, bool showRightTips)
    {
        //假如已经创建过了商品，那么释放之前被创建的商品
        if (m_mallGood != null)
        {
			// Releases the old good's icon before loading the new one, so textures are not held
			// for goods this cell no longer shows.
			IconLoader.ReleaseTexture(m_mallGood.m_ItemInfo.m_strIcon, CallBackLoadIconFinish);
        }

        if (null != m_iconGoods)
        {
			EnableLoadingTexture(true);
			IconLoader.LoadTextureAsync(mg.m_ItemInfo.m_strIcon, CallBackLoadIconFinish);

            bool isRes = true;
            // The "no resource" mark appears only for clothing when the package type is New and
            // the item is not flagged new; every other good counts as available.
            if(mg != null && mg.m_ItemInfo != null && mg.m_ItemInfo.IsCloth()) 
            {
                // 清初界面，没有用set data 设置服装数据，还需要自己判断
                if(PrideLor.Client.Common.CommonValue.s_PackageType == Package_Type.New && !mg.m_ItemInfo.m_bIsNew)
                {
                    isRes= false;
                }
             }
            
            if (m_NoRes != null)
            {
                m_NoRes.SetActive(!isRes);
            }
        }

        if (null != m_iconTag)
        {
            MallUtil.SetTagIconForGoods(mg, m_iconTag, true);
            MallUtil.SetTagValue(mg, m_vipNumArray, m_vipTagNumFirstPos, m_vipTagNumSecondPos);
        }

        // Assigned only after the icon and tag setup; the steps below read the good through
        // m_mallGood and ItemInfo.
        m_mallGood = mg;


        InitCoinLabel();

        _InitPopButton();

        RefreshClothEffect(m_mallGood);
        RefrshItemTips(m_mallGood, showRightTips);
        _RefreshAllButton();


        UIOverlappedContents currentContents = gameObject.GetComponent<UIOverlappedContents>();
        // When the guide is on its mall step and this good is the guide's target, docks 8 and 9
        // are registered and the cell's UIOverlappedContents is disabled. A non-target good during
        // the guide leaves that component as it is. Outside the guide the component is enabled
        // again.
        if (!NewGuideData.m_GuideStepComplete && NewGuideData.m_NewGuideStep == NewGuideStep.Mall)
        {
            if (m_mallGood.m_ItemInfo.m_nType == NewGuideData.m_NewGuideParam)
            {
                if (m_UIMallCtrl != null)
                {
                    m_UIMallCtrl.SetGuideDock(m_NewGuideItemDock, m_NewGuideItemDockBR, m_NewGuideItemDockTL, 8);
                    m_UIMallCtrl.SetGuideDock(m_NewGuideBuyDock, m_NewGuideItemDockBR, m_NewGuideItemDockTL, 9);
                    m_UIMallCtrl.ShowNewGuideArrow();
                }
                if (currentContents != null)
                {
                    currentContents.enabled = false;
                }

            }
        }
        else
        {
            if (currentContents != null)
            {
                currentContents.enabled = true;
            }
        }
    }

    private void _InitPopButton()
    {
        // Precious goods cannot be bought or wished for here; they get only the precious-info
        // button.
        m_btnBuy.SetActive(!m_mallGood.IsPrecious);
        m_btnDesire.SetActive(!m_mallGood.IsPrecious);
        if (m_btnDesire != null)
        {
            UIImageButton btnImg = m_btnDesire.GetComponent<UIImageButton>();
            if (btnImg != null)
            {
                // The desire button stays visible but disabled when the good can't be wished for.
                btnImg.isEnabled = m_mallGood.bCanDesire;
            }
        }

        m_btnPreciousInfo.SetActive(m_mallGood.IsPrecious);

        // This function switch hides the desire button after the rules above.
        if (PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
        {
            m_btnDesire.SetActive(false);
        }
    }

    private void _RefreshAllButton()
    {
        bool isClicked = false;
        if (m_UIMallCtrl != null && m_UIMallCtrl.ClickedGoods != null && ItemInfo != null)
        {
            // A good counts as clicked when its item type equals that of the control's clicked
            // goods, so every cell showing that type reacts.
            isClicked = (ItemInfo.m_nType == m_UIMallCtrl.ClickedGoods.m_nType);
        }
        ShowPopGroup(isClicked);
        if (isClicked)
        {
            ShowSmallIcon();
        }
        else
        {
            HideSmallIcon();
        }
    }

    public bool CanBeUndress
    {
        get
        {
            bool canBeUndress = false;
            // Only equipment can be undressed: clothing always, badges only in the left or right
            // badge state, and nothing else.
            if (ItemInfo != null && ItemInfo.IsEquip())
            {
                if (ItemInfo.IsCloth())
                {
                    canBeUndress = true;
                }
                else if (ItemInfo.IsBadge())
                {
                    if (ItemInfo.m_anType[2] == (byte)ItemBadge_Type.BadgeState_Left || ItemInfo.m_anType[2] == (byte)ItemBadge_Type.BadgeState_Right)
                    {
                        canBeUndress = true;
                    }
                }
            }

            return canBeUndress;
        }
    }

    public uint GoodsPrice
    {
        get
        {
            return m_mallGood.ShowPrice;
        }
    }

    public void ShowSmallIcon()
    {
        ShowSmallIcon_Undress();
        ShowSmallIcon_Detail();
    }

    private bool ShowSmallIcon_Undress()
    {
        bool bCanDressUndress = false;
        if (CanBeUndress)
        {
            if (m_UIMallCtrl != null)
            {
                // The undress button appears only for an undressable item that the fitting is
                // currently wearing, and stays hidden when the fitting reports the player's
                // current equipment already has this type at its cloth position.
                if (m_UIMallCtrl.Fitting.IsCurrentFittingEquip(ItemInfo))
                {
                    bCanDressUndress = true;
                    if(m_UIMallCtrl.Fitting.CurrentPlayerHasCurrentEquip((ItemCloth_Type)ItemInfo.GetClothPos(), ItemInfo.m_nType))
                    {
                        bCanDressUndress =false; 
                    }
                } 
            }
        }

        if (null != m_btnUndress)
        {
            m_btnUndress.SetActive(bCanDressUndress);
            // The guide's target good never shows the undress button.
            if (m_mallGood.m_ItemInfo.m_nType == NewGuideData.m_NewGuideParam)
            {
                m_btnUndress.SetActive(false);
            }
        }

        return bCanDressUndress;
    }

    private void ShowSmallIcon_Detail()
    {
        if (null != m_btnDetail)
        {
            m_btnDetail.SetActive(true);
        }
    }

    public void HideSmallIcon()
    {
        m_btnUndress.SetActive(false);
        m_btnDetail.SetActive(false);
    }

    private void InitCoinLabel()
    {
        if (m_mallGood == null)
        {
            return;
        }

        // Every currency icon, label and moved position is reset first, so nothing from the good
        // this cell showed before is left over.
        m_iconMB.SetActive(false);
        m_iconMB.transform.localPosition = mOriIconMBPos;
        m_iconMBind.SetActive(false);
        m_iconMBind.transform.localPosition = mOriIconMBbindPos;
        m_iconGlodCoin.SetActive(false);
        m_iconGlodCoin.transform.localPosition = mOriIconGlodCoinPos;
        m_iconRebate.SetActive(false);
        m_GoValue1.gameObject.SetActive(false);
        // The value label is activated only to restore its position and is hidden again right
        // after.
        m_GoValue2.gameObject.SetActive(true);
        m_GoValue2.transform.localPosition = mOriLabelVal2Pos;
        m_GoValue2.gameObject.SetActive(false);

        m_iconGoods.transform.localPosition = m_OriIconGoodsPos;
        m_LoadingTexture.transform.localPosition = m_iconGoods.transform.localPosition + new Vector3(0.0f, 0.0f, -3.0f);
        m_labelTitle.text = ItemInfo.m_strName;
        if (m_mallGood.IsPrecious)
        {
            m_iconMB.SetActive(true);
            m_GoValue2.gameObject.SetActive(true);
            m_labelValue2.text = "--";
            // The single value label moves to the height of the coin icon's parent. The goods icon
            // moves by half the vertical gap: a label at y -40 and a parent at y -20 give a label
            // at -20 and an icon shifted by -10.
            Vector3 iconMBPos = mOriLabelVal2Pos;
            iconMBPos.y = m_iconMB.transform.parent.localPosition.y;
            m_GoValue2.transform.localPosition = iconMBPos;
            Vector3 distance = Vector3.up * (mOriLabelVal2Pos.y - iconMBPos.y) / 2.0f;
            m_iconGoods.transform.localPosition = m_OriIconGoodsPos + distance;
            m_LoadingTexture.transform.localPosition = m_iconGoods.transform.localPosition + new Vector3(0.0f, 0.0f, -3.0f);
            return;
        }

        // Pay type 2 shows two currencies stacked: the gold icon at half its own height above 0,
        // the bound icon mirrored below (scale y 24 gives +12 and -12). The first label shows
        // m_nUseChangePercent as a percentage.
        if (m_mallGood.m_nPayType == 2)
        {
            m_iconGlodCoin.SetActive(true);
            //  设置文本真实位置
            Vector3 iconGlodCoinPos = m_iconGlodCoin.transform.localPosition;
            iconGlodCoinPos.y = m_iconGlodCoin.transform.localScale.y / 2;
            m_iconGlodCoin.transform.localPosition = iconGlodCoinPos;

            m_iconMBind.SetActive(true);
            Vector3 iconMBindPos = m_iconMBind.transform.localPosition;
            iconMBindPos.y = -iconGlodCoinPos.y;
            m_iconMBind.transform.localPosition = iconMBindPos;


            m_GoValue1.gameObject.SetActive(true);
            m_labelValue1.text = m_mallGood.m_nUseChangePercent + "%";

            m_GoValue2.gameObject.SetActive(true);
            m_labelValue2.text = GoodsPrice.ToString();
        }
        else
        {
            // Pay types 1, 3 and 4 each show one currency icon; any other value only logs an
            // error, and the price is still laid out.
            if (m_mallGood.m_nPayType == 1)
            {
                m_iconMB.SetActive(true);
            }
            else if (m_mallGood.m_nPayType == 3)
            {
                m_iconGlodCoin.SetActive(true);
            }
            else if (m_mallGood.m_nPayType == 4)
            {
                m_iconMBind.SetActive(true);
            }
            else
            {
                Debug.LogError("Invalid pay type of mall good. ID = " + ItemInfo.m_nType);
            }
           
            if (MallUtil.IsRebate(m_mallGood))
            {
                m_iconRebate.SetActive(true);
                m_GoValue1.gameObject.SetActive(true);
                m_labelValue1.text = GoodsPrice.ToString();

                m_GoValue2.gameObject.SetActive(true);
                // Integer division truncates, e.g. a price of 199 at discount 80 shows 159, while
                // the first label keeps the full price.
                m_labelValue2.text = (GoodsPrice * m_mallGood.m_nDiscount / 100).ToString();
            }
            else
            {
                m_GoValue2.gameObject.SetActive(true);
                m_labelValue2.text = GoodsPrice.ToString();

                // Without a discount, only one price line is shown, centred the same way as for
                // precious goods.
                Vector3 iconMBPos = mOriLabelVal2Pos;
                iconMBPos.y = m_iconMB.transform.parent.localPosition.y;
                m_GoValue2.transform.localPosition = iconMBPos;
                Vector3 distance = Vector3.up * (mOriLabelVal2Pos.y - iconMBPos.y) / 2.0f;
                m_iconGoods.cachedTransform.localPosition = m_OriIconGoodsPos + distance;
                m_LoadingTexture.transform.localPosition = m_iconGoods.cachedTransform.localPosition + new Vector3(0.0f, 0.0f, -3.0f);
            }
        }
    }

    private void OnClickGoods()
    {
        if (m_UIMallCtrl != null)
        {
            // The control is asked to dress the good first, so ShowSmallIcon sees the new fitting
            // state when it decides on the undress button.
            m_UIMallCtrl.DressGoodsUnit(this);
        }
        // 换上服装后自动更新界面
        ShowSmallIcon();


        if (!NewGuideData.m_GuideStepComplete && NewGuideData.m_NewGuideStep == NewGuideStep.Mall)
        {
            // During the mall guide the desire button is hidden and guide step 8 is finished.
            // Outside the guide, visibility follows the same rules as _InitPopButton.
            m_btnDesire.SetActive(false);

            if (m_UIMallCtrl != null)
            {
                m_UIMallCtrl.FinishGuideStep(NewGuideStep.Mall, 8);
                m_UIMallCtrl.ShowNewGuideArrow();
            }
        }
        else
        {
            m_btnDesire.SetActive(!m_mallGood.IsPrecious);
            if (PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
            {
                m_btnDesire.SetActive(false);
            }
        }
    }

    // Pop Button: 脱下服装
    private void OnClickUndress()
    {
        if (m_UIMallCtrl != null)
        {
            m_UIMallCtrl.UndressGoodsUnit(this);
        }
    }

    // Pop Button: 服装详情
    private void OnClickDetail()
    {
        m_TipsViewCtrl.ShowTips();
    }

    void OnClickHideTips()
    {
        m_TipsViewCtrl.HideTips();
    }

    // Pop Button: 购买服装
    private void OnClickBuy()
    {
        if (m_mallGood.IsPrecious)
        {
            return;
        }
        // The pop group and small icons are closed before the purchase request is sent; precious
        // goods never reach it.
        ShowPopGroup(false);
        HideSmallIcon();
        if (m_UIMallCtrl != null)
        {
            m_UIMallCtrl.BuyMallGoods(this);
        }

        if (!NewGuideData.m_GuideStepComplete && NewGuideData.m_NewGuideStep == NewGuideStep.Mall && m_UIMallCtrl != null)
        {
            // Buying completes guide step 9 while the mall guide is running.
            m_UIMallCtrl.FinishGuideStep(NewGuideStep.Mall, 9);
            m_UIMallCtrl.ShowNewGuideArrow();
        }
    }

    // Pop Button: 心愿服装
    private void OnClickDesire()
    {
        if (m_mallGood.IsPrecious)
        {
            return;
        }
        ShowPopGroup(false);
        HideSmallIcon();
        if (m_UIMallCtrl != null)
        {
            m_UIMallCtrl.DesireMallGoods(this);
        }
    }

    private void OnClickDesireGrey()
    {
        if (m_UIMallCtrl != null)
        {
            // Shows the "cannot desire" tip only when a mall control has been set.
            ShowDesireTips();
        }
    }

    private void ShowDesireTips()
    {
        PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Cannot_Desire"), null);
    }

    // Pop Button: 珍品信息
    void OnClick_PreciousInfo()
    {
        // Opens the same detail tips as the detail button, only for precious goods.
        if (!m_mallGood.IsPrecious)
        {
            return;
        }
        OnClickDetail();
    }


    private bool IsAlive()
    {
        // Relies on Unity's overloaded equality, under which a destroyed component compares equal
        // to null.
        if (null == this)
        {
            Debug.LogWarning("The Goods unit is not alive now.");
            return false;
        }
        return true;
    }
    #endregion

    #region 内部函数
    public void ShowPopGroup(bool bActive)
    {
        if (null != m_FSMPopGroup)
        {
            if (bActive)
            {
                // The state machine plays the show or hide animation; without a state machine
                // nothing happens.
                m_FSMPopGroup.SendEvent("ShowPopGroup");
            }
            else
            {
                m_FSMPopGroup.SendEvent("Hide_Other");
            }
        }
    }

    private void SetToDefaultMallItem()
    {
        m_iconGoods.mainTexture = m_DefaultTexture;
        // The icon is scaled to the default texture's pixel size, as for a loaded icon.
        m_iconGoods.transform.localScale = new Vector3(m_DefaultTexture.width, m_DefaultTexture.height, 1);
    }

    #region 服装特效展示
    private void RefreshClothEffect(MallGood mallGood)
    {
        // Nothing is shown when there is no effect sign or no good.
        if (m_EffectSign != null && mallGood != null)
        {
            m_EffectSign.Show(mallGood.m_ItemInfo);
        }
    }

    private void RefrshItemTips(MallGood mallGood ,bool showRightTips)
    {
        // The item's intro text goes to the right or left tip panel; a good without item info
        // passes null.
        string strRestip = null;
        if (mallGood != null && mallGood.m_ItemInfo !=null )
        {
            strRestip = mallGood.m_ItemInfo.m_strIntro;    
        }

        if (showRightTips)
        {
            m_TipsViewCtrl.SetRightTips(strRestip);
        }
        else
        {
            m_TipsViewCtrl.SetLeftTips(strRestip);
        }
    }
    #endregion
    #endregion
}
