/*
 * Displays one slot in a draggable list for a catalogue item, a currency amount, a card frame or
 * an icon given by name, using a name label, a second label for count or remaining time, an icon
 * texture and optional VIP, loading, effect and marker objects. Every InitGlobItem variant that
 * loads an icon first calls FreeResourcesAll, which releases the texture held for the previous
 * m_CurItemInfo or m_CurIconName. It then starts an async load whose shared LoadIconFinish
 * callback puts in the texture, or the default one, and hides the loading object. GetOtherStr and
 * GetTimeStr build the second label, and SetIcon sizes the icon. OnDisable frees everything, so a
 * disabled slot holds no loaded texture.
 */
using UnityEngine;

using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Loader;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.BusinessCard;

/// <summary>
/// 通用item组件
/// </summary>
public class GlobUI_GoodsItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_NameLabel;
    [SerializeField]
    private UILabel m_OtherLabel;
    /// <summary>
    /// Public and used without a null check in SetIcon, so this must always be wired.
    /// </summary>
    [SerializeField]
    public UITexture m_IconSprite;
    [SerializeField]
    private Texture2D m_DefaultTexture;
    [SerializeField]
    private GameObject m_LoadingTexture;
    [SerializeField]
    private UIDragPanelContents m_PanelContent;
    [SerializeField]
    private UIImageButton m_Button;
    [SerializeField]
    private GameObject m_NoneRes;
    [SerializeField]
    private UISprite m_VipIconSprite;
    [SerializeField]
    private UIClothEffectSign m_EffectSign;
    /// <summary>
    /// Records the item whose icon texture is held, so FreeResourcesByItem can release it by
    /// m_strIcon and NeedScale can inspect it.
    /// </summary>
    private CItemInfo m_CurItemInfo = null;
    /// <summary>
    /// Set only by the icon-name initializer. Because each initializer frees first, at most one of
    /// this and m_CurItemInfo is non-null after an init.
    /// </summary>
    private string m_CurIconName = null;
    /// <summary>
    /// 当前GlobUI_GoodsItem对应的CItemInfo
    /// </summary>
    public CItemInfo CurItemInfo
    {
        get
        {
            return m_CurItemInfo;
        }
    }

    private bool m_IsVipReward = false;

    public override UIDragPanelContents DragPanelContents { get { return m_PanelContent; } }
    
    /// <summary>
    /// Awake and OnDisable both hide the VIP sprite without touching the flag, so callers must set
    /// this again after the slot is re-enabled.
    /// </summary>
    public bool IsVipReward
    {
        get { return m_IsVipReward; }
        set 
        {
            m_IsVipReward = value;
            if (m_VipIconSprite != null)
            {
                m_VipIconSprite.gameObject.SetActive(m_IsVipReward);
            }
        }
    }

    void Awake()
    {
        if (m_VipIconSprite != null)
        {
            m_VipIconSprite.gameObject.SetActive(false);
        }
    }

    void Start()
    {
        if (m_NameLabel != null)
        {
            m_NameLabel.font = GlobalValue.s_UIFont;
        }

        if (m_OtherLabel != null)
        {
            m_OtherLabel.font = GlobalValue.s_UIFont;
        }
    }

    #region 显示默认值
    /// <summary>
    /// 显示默认值，清空名字和数量并显示默认图片
    /// </summary>
    public void ShowDefaultItem()
    {
        // Unlike SetName and SetOther, this writes both labels without null checks. It also leaves
        // the loaded texture and m_CurItemInfo in place, so NeedScale still sees the previous
        // item.
        m_NameLabel.text = string.Empty;
        m_OtherLabel.text = string.Empty;

        SetIcon(m_DefaultTexture);
    }

    /// <summary>
    /// 显示默认值，但是名字和数量可以设置
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="other">Other.</param>
    public void ShowDefaultItem(string name, string other)
    {
        m_NameLabel.text = name;
        m_OtherLabel.text = other;

        SetIcon(m_DefaultTexture);
    }
    #endregion

    #region 设置样式
    /// <summary>
    /// 取控件的高度
    /// </summary>
    /// <returns>The height.</returns>
    public float GetHeight()
    {
        // m_Button must be assigned. The height is the collider's size on its y axis, and 0 is
        // returned when the button has no BoxCollider.
        BoxCollider coll = m_Button.GetComponent<BoxCollider>();
        if (coll != null)
        {
            return coll.size.y;
        }
        
        return 0f;
    }

    public void SetNameShadowStyle(Color shadowColor, UILabel.Effect effStyle)
    {
        if (m_NameLabel == null)
        {
            return;
        }
        m_NameLabel.effectColor = shadowColor;
        m_NameLabel.effectStyle = effStyle;
    }

    public void SetNameTextColor(Color txtColor)
    {
        if (m_NameLabel == null)
        {
            return;
        }
        m_NameLabel.color = txtColor;
    }

    #region 物品的状态
    public void SetState(bool hasScale, bool isBtnEnable)
    {
        // hasScale toggles the press-scale component on this object, and isBtnEnable toggles the
        // button itself.
        UIButtonScale btnScale = GetComponent<UIButtonScale>();
        if (btnScale != null)
        {
            btnScale.enabled = hasScale;
        }
		if (m_Button != null)
		{
            m_Button.isEnabled = isBtnEnable;
		}
    }

    /// <summary>
    /// 还原按钮显示状态
    /// </summary>
    public void ResetState()
    {
        SetState(true, true);
    }
    #endregion
    #endregion

    #region GlobItem的初始化
    #region 初始化各种货币
    /// <summary>
    /// Each currency helper routes to the numeric initializer with the name shown. Only the
    /// two-argument InitMoney lets the caller hide the name.
    /// </summary>
    public void InitGrowth(int growth)
    {
        InitGlobItem(ItemNumerical_Type.VipGrowth, growth);
    }

    public void InitExp(int nExp)
    {
        InitGlobItem(ItemNumerical_Type.EXP, nExp);
    }

    public void InitMcoin(int mcoin)
    {
        InitGlobItem(ItemNumerical_Type.MCoin, mcoin);
    }

    public void InitMbindcoin(int mbCoin)
    {
        InitGlobItem(ItemNumerical_Type.MBCoin, mbCoin);
    }

    public void InitMoney(int money)
    {
        InitMoney(money, true);
    }

    public void InitMoney(int money, bool isShowName)
    {
        InitGlobItem(ItemNumerical_Type.Money, money, isShowName);
    }
    #endregion

    /// <summary>
    /// 初始化神秘物品
    /// </summary>
    public void InitMysterious()
    {
        // Unlike the other initializers, this does not free the previous icon or item info. It
        // only replaces the text, disables the button and hides the marker.
        SetName(SystemTips.GetTipsContent("Festival_Mysterious"));
        SetOther(string.Empty);

        if (m_Button != null)
        {
            m_Button.isEnabled = false;
        }

        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(false);
        }
    }

    #region 使用物品实体来进行初始化
    /// <summary>
    /// 通过物品ID来进行初始化
    /// </summary>
    public void InitGlobItem(uint itemId)
    {
        // Count 0 and validTime -1 make GetOtherStr build a time or count string, for example the
        // forever text for a non-expandable item. The next line then blanks the second label, so
        // only the name and icon remain.
        InitGlobItem(itemId, 0, -1);
        SetOther(string.Empty);
    }

    /// <summary>
    /// 通过INumericalInfo、IItemBriefInfo来进行初始化
    /// </summary>
    /// <param name="obj">Object.</param>
    public void InitGlobItem(object obj)
    {
        // The checks run in this order, so an object that implements both INumericalInfo and
        // IItemBriefInfo takes the numeric path.
        if (obj is INumericalInfo)
        {
            InitGlobItem(obj as INumericalInfo);
        }
        else if (obj is IItemBriefInfo)
        {
            InitGlobItem(obj as IItemBriefInfo);
        }
        else if (obj is ICardFrameItemInfo)
        {
            InitGlobItem(obj as ICardFrameItemInfo);
        }
        else
        {
            Debug.LogWarning("GlobUI_GoodsItem.InitGlobItem obj type error", this);
        }
    }

    /// <summary>
    /// 使用网络协议结构来进行初始化
    /// </summary>
    /// <param name="coinInfo">Coin info.</param>
    public void InitGlobItem(INumericalInfo coinInfo)
    {
        // A null argument returns before anything is freed, so the slot keeps showing whatever it
        // showed before.
        if (coinInfo != null)
        {
            InitGlobItem(coinInfo.CoinType, coinInfo.Value);
        }
    }

    /// <summary>
    /// 使用 Item_Type & 值来初始化
    /// </summary>
    /// <param name="numType">Value type.</param>
    /// <param name="nValue">N value.</param>
    public void InitGlobItem(ItemNumerical_Type numType, int nValue)
    {
        InitGlobItem(numType, nValue, true);
    }

    private void InitGlobItem(ICardFrameItemInfo cardInfo)
    {
        // A null card maps to card id 0, which is passed on to CreateCardItemInfo.
        uint cardId = cardInfo != null ? cardInfo.CardId : 0;

        FreeResourcesAll();
        CItemInfo itemInfo = BusinessCardData.CreateCardItemInfo(cardId);
        if (itemInfo != null)
        {
            m_CurItemInfo = itemInfo;

            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadIconFinish);

            string strName = itemInfo.m_strName;
            // The duration shown is the item's own m_nMatune and not a value supplied by the
            // caller.
            string strOther = GetTimeStr(itemInfo.m_nMatune, itemInfo);
            
            SetName(strName);
            SetOther(strOther);
        }
        else
        {
            Debug.LogError("CItemInfo can not be null. CardId : " + cardId);
        }

        if (m_Button != null)
        {
            // The button is disabled here, as in the numeric and icon-name paths. Only the item-id
            // initializer enables it.
            m_Button.isEnabled = false;
        }

        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(false);
        }

        RefreshClothEffect(0);
    }

    /// <summary>
    /// 使用Item_Type & 值来初始化，是否显示Name
    /// </summary>
    public virtual void InitGlobItem(ItemNumerical_Type numType, int nValue, bool isShowName)
    {
        FreeResourcesAll();
        CItemInfo itemInfo = ItemDataMgr.GetByNumType(numType);
        if (itemInfo != null)
        {
            m_CurItemInfo = itemInfo;

            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadIconFinish);
            if (isShowName)
            {
                // The name here is looked up as a tip key, whereas the item-id path shows
                // m_strName as it is. When isShowName is false the name label is not cleared and
                // keeps its previous text.
                SetName(SystemTips.GetTipsContent(itemInfo.m_strName));
            }
            // A value of 5 shows "x5". A zero or negative value leaves the second label empty.
            if (nValue > 0)
            {
                SetOther("x" + nValue);
            }
            else
            {
                SetOther(string.Empty);
            }
        }
        else
        {
            Debug.LogError("CItemInfo can not be null. Num Type : " + numType);
        }

        if (m_Button != null)
        {
            m_Button.isEnabled = false;
        }

        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(false);
        }

        RefreshClothEffect(0);
    }

    /// <summary>
    /// This single callback serves every async load, including the icon-name path. It reads the
    /// texture back by key and falls back to the default texture when the loader returns none.
    /// </summary>
    private void LoadIconFinish(string strKey)
    {
        Texture texIconSprite = IconLoader.GetTexture(strKey);

        if (texIconSprite != null)
        {
            SetIcon(texIconSprite);
        }
        else
        {
            //加载失败时，显示默认图片
            SetIcon(m_DefaultTexture);
        }
        
        EnableLoadingTexture(false);
    }

    /// <summary>
    /// 使用网络协议结构来进行初始化
    /// </summary>
    /// <param name="info">Info.</param>
    public void InitGlobItem(IItemBriefInfo info)
    {
        if (info != null)
        {
            // A null info is ignored, leaving the slot as it was.
            InitGlobItem(info.ItemId, info.Count, info.Matune);
        }
    }

    /// <summary>
    /// 使用Item_ID来进行初始化
    /// </summary>
    public virtual void InitGlobItem(uint itemId, ushort itemCount, int validTime)
    {
        FreeResourcesAll();

        // The marker is hidden by default. It is shown only when the package type is New, the item
        // is not flagged m_bIsNew and the item is cloth. In that same case OnClickEvent offers the
        // package download instead of the intro.
        bool isShowNoneRes = true;

        CItemInfo itemInfo = ItemDataMgr.GetByID(itemId);
        if (itemInfo != null)
        {
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadIconFinish);

            m_CurItemInfo = itemInfo;
            SetName(itemInfo.m_strName);
            SetOther(GetOtherStr(itemInfo, validTime, itemCount));

            if (CommonValue.s_PackageType == Package_Type.New
                && !itemInfo.m_bIsNew
                && itemInfo.IsCloth())
            {
                isShowNoneRes = false;
			}
        }
        else
        {
            Debug.LogError("CItemInfo can not be null. ItemId : " + itemId);
        }
        
        if (m_Button != null)
        {
            m_Button.isEnabled = true;
        }

        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(!isShowNoneRes);
        }

        RefreshClothEffect(itemId);
    }

    /// <summary>
    /// A validTime of 0 falls back to the item's m_nMatune, and -1 yields the forever text. Any
    /// other negative value yields an empty string.
    /// </summary>
    private string GetTimeStr(int validTime, CItemInfo itemInfo)
    {
        string retStr = string.Empty;

        if (validTime >= 0)
        {
            if (validTime == 0)
            {
                validTime = itemInfo.m_nMatune;
            }

            // With days present, minutes are dropped. For example, Day 2 and Hour 3 give 2 plus
            // the day text and 3 plus the hour text, while Day 0, Hour 0 and Minute 45 give only
            // 45 plus the minute text. A duration that rounds to nothing gives an empty string.
            GameTime modelTime = new GameTime(validTime);
            if (modelTime.Day > 0)
            {
                retStr = retStr + modelTime.Day + SystemTips.GetTipsContent("ItemBag_Day");
                if (modelTime.Hour > 0)
                {
                    retStr = retStr + modelTime.Hour + SystemTips.GetTipsContent("ItemBag_Hour");
                }
            }
            else 
            {
                if (modelTime.Hour > 0)
                {
                    retStr = retStr + modelTime.Hour + SystemTips.GetTipsContent("ItemBag_Hour");
                }
                if (modelTime.Minute > 0)
                {
                    retStr = retStr + modelTime.Minute + SystemTips.GetTipsContent("ItemBag_Minute");
                }
            }
        }
        else if (validTime == -1)
        {
            retStr = SystemTips.GetTipsContent("ItemBag_Forever");
        }

        return retStr;
    }
    

    /// <summary>
    /// 通过外部传进来的item图片名来进行初始化
    /// </summary>
    /// <param name="iconName">Icon name.</param>
    /// <param name="describeName">与Image相关的文字描述.</param>
    /// <param name="itemCount">Item count.</param>
	public void InitGlobItem (string iconName, string describeName, uint itemCount)
	{
        // Here m_CurItemInfo stays null after freeing, so NeedScale is true, and the icon is
        // released later through m_CurIconName.
        FreeResourcesAll();

        m_CurIconName = iconName;
        EnableLoadingTexture(true);
        IconLoader.LoadTextureAsync(iconName, LoadIconFinish);
		SetName (describeName);

        // The count always appears with the unit text and no "x" prefix, even when it is 0.
        SetOther(itemCount.ToString()+SystemTips.GetTipsContent("ItemBag_Unit"));

        if (m_Button != null)
        {
            m_Button.isEnabled = false;
        }

        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(false);
        }

        RefreshClothEffect(0);
    }
    #endregion
    #endregion

    #region 设置父节点
    public void SetDragPanelContents(UIDraggablePanel panel)
    {
        if (m_PanelContent != null)
        {
            m_PanelContent.draggablePanel = panel;
        }
    }
    #endregion

    /// <summary>
    /// 开启或关闭loading效果
    /// </summary>
    private void EnableLoadingTexture(bool isEnable)
    {
        if (m_LoadingTexture != null)
        {
            m_LoadingTexture.SetActive(isEnable);
        }
    }

    #region Set
    /// <summary>
    /// 设置名称
    /// </summary>
    private void SetName(string val)
    {
        if (m_NameLabel != null)
        {
            m_NameLabel.text = val;
        }
    }

    /// <summary>
    /// 设置数量
    /// </summary>
    private void SetOther(string val)
    {
        if (m_OtherLabel != null)
        {
            m_OtherLabel.text = val;
        }
    }

    /// <summary>
    /// 设置图片
    /// </summary>
    private void SetIcon(Texture spName)
    {
        // Without scaling, the icon takes the scale that CommonFunc.GetTextureScale derives from
        // the texture. Otherwise the previous y scale is kept, raised to at least 80, and the
        // texture-derived scale is multiplied uniformly so that its y matches that height.
        m_IconSprite.mainTexture = spName;

        if (!NeedScale())
        {
            m_IconSprite.cachedTransform.localScale = CommonFunc.GetTextureScale(spName);
        }
        else
        {
            float scale = m_IconSprite.cachedTransform.localScale.y;

            if (scale < 80f)
            {
                scale = 80f;
            }
            m_IconSprite.cachedTransform.localScale = CommonFunc.GetTextureScale(spName);

            // For example, a previous y of 60 is clamped to 80. If GetTextureScale gives (128, 64,
            // 1), the factor is 80/64 = 1.25 and the final scale is (160, 80, 1).
            scale = scale / m_IconSprite.cachedTransform.localScale.y;
            
            m_IconSprite.cachedTransform.localScale = Vector3.Scale(m_IconSprite.cachedTransform.localScale, new Vector3(scale, scale, 1));
        }

        UIUtils.SetActive(m_IconSprite, true);
    }

    private bool NeedScale()
    {
        // Scaling to a fixed height applies with no current item (default or icon-name images),
        // with head-border icons and with items where IsOther holds.
        return (m_CurItemInfo == null) || (HeadBorderMgr.IsHeadBorder(m_CurItemInfo.m_strIcon)) || (m_CurItemInfo.IsOther());
    }
    #endregion

    /// <summary>
    /// 物品点击事件
    /// </summary>
    private void OnClickEvent()
    {
        // Nothing in this class calls this method directly. GlobUI_GoodsItemEx reaches it with
        // SendMessage("OnClickEvent").
        if (m_CurItemInfo != null)
        {
            if (CommonValue.s_PackageType == Package_Type.New
                && !m_CurItemInfo.m_bIsNew)
            {
                // In a New package, clicking an item not flagged m_bIsNew asks whether to download
                // the package, passing PackageSize into the tip. A yes answer calls
                // OnDownPackageCallBk.
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[]{string.Empty, CommonValue.PackageSize}), OnDownPackageCallBk, null);
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(m_CurItemInfo.m_strIntro, null);
            }
        }
    }

    #region 释放资源
    /// <summary>
    /// 释放资源
    /// </summary>
    private void FreeResourcesByItem()
    {
        // SetIcon runs before m_CurItemInfo is cleared, so NeedScale still judges the default
        // texture against the outgoing item.
        if (m_EffectSign != null)
        {
            m_EffectSign.Hide();
        }

        if (m_CurItemInfo != null)
        {
            SetIcon(m_DefaultTexture);
            // Released with the same key and callback that were passed to LoadTextureAsync for
            // this item.
            IconLoader.ReleaseTexture(m_CurItemInfo.m_strIcon, LoadIconFinish);
            EnableLoadingTexture(false);
            m_CurItemInfo = null;
        }

        if (m_CurIconName != null)
        {
            SetIcon(m_DefaultTexture);
            IconLoader.ReleaseTexture(m_CurIconName, LoadIconFinish);
            EnableLoadingTexture(false);
            m_CurIconName = null;
        }
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void FreeResourcesAll()
    {
        FreeResourcesByItem();
    }

    /// <summary>
    /// Releasing on disable means a re-enabled slot shows nothing loaded until an initializer runs
    /// again. The VIP sprite is hidden as well.
    /// </summary>
    void OnDisable()
    {
        FreeResourcesAll();
        if (m_VipIconSprite != null)
        {
            m_VipIconSprite.gameObject.SetActive(false);
        }
    }
    #endregion

    #region CallBK
    /// <summary>
    /// 下载整包资源
    /// </summary>
    private void OnDownPackageCallBk()
    {
        PAutoUpdateLogic.DownloadPackage();
    }
    #endregion

    #region 刷新服装特效
    private void RefreshClothEffect(uint itemId)
    {
        if (m_EffectSign != null)
        {
            // For the non-item paths the id is 0, and the effect sign is given whatever GetByID
            // returns for it.
            CItemInfo itemInfo = ItemDataMgr.GetByID(itemId);
            m_EffectSign.Show(itemInfo);
        }
    }
    #endregion

    public void SetNameOtherOnly(CItemInfo itemInfo, int validTime, int itemCount)
    {
        // The icon is freed and hidden, so only the texts are shown. itemInfo must not be null,
        // since its fields are read directly.
        FreeResourcesAll();
        UIUtils.SetActive(m_IconSprite, false);
        SetName(itemInfo.m_strName);
        // The int count is narrowed to ushort to fit GetOtherStr.
        SetOther(GetOtherStr(itemInfo, validTime, (ushort)itemCount));
        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(false);
        }
    }

    /// <summary>
    /// Non-expandable items show a duration from validTime. Expandable items take a duration from
    /// gene 2004's m_nParam2 or from the head border named by gene 2005's m_nParam1. Failing both,
    /// they show the count with the unit text.
    /// </summary>
    private string GetOtherStr(CItemInfo itemInfo, int validTime, ushort itemCount)
    {
        string otherStr = null;
        if (!itemInfo.IsExpandable())
        {
            otherStr = GetTimeStr(validTime, itemInfo);
        }
        else
        {
            GeneInfo gene = itemInfo.GetGeneInfo(2004);
            if (gene != null)
            {
                 otherStr = GetTimeStr(gene.m_nParam2, itemInfo);
            }
            else
            {
                gene = itemInfo.GetGeneInfo(2005);
                if (gene != null)
                {
                    // m_nParam1 is narrowed to ushort as the head-border id. An unknown id falls
                    // back to the count text.
                    var headborder = HeadBorderMgr.GetPhotoBoxInfoByID((ushort)gene.m_nParam1);
                    if (headborder != null)
                    {
                        otherStr = GetTimeStr(headborder.ValidTime, itemInfo);
                    }
                    else
                    {
                        otherStr = itemCount + SystemTips.GetTipsContent("ItemBag_Unit");
                    }
                }
                else
                {
                    otherStr = itemCount + SystemTips.GetTipsContent("ItemBag_Unit");
                }
            }
        }
        return otherStr;
    }
}
