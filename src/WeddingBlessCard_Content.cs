/*
 * Displays a wedding blessing card and, when the card belongs to the local couple, lets them
 * switch its background style through a slide-in editor. InitBlessCardContentInfo is the entry
 * point: it clears the previous card and frees its textures, decides whether the card is the
 * viewer's own, fills the labels, sets the background and ring icon, and starts the LoadPhoto
 * coroutine for the two portraits. Handlers registered in Start react to server replies and syncs.
 * A confirmed style change loads the new background asynchronously and frees the old texture only
 * once the new one is shown. Activation and sync messages set m_NeedSortStyle, and the style list
 * is re-sorted the next time the editor opens. m_MainStyleName and m_strRingTexName record which
 * textures are held so the release methods can free them.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.WeddingBlessCard;
using PrideLor.Client.Logic.WeddingRing;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Wedding;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 婚礼祝福卡内容
/// </summary>
public class WeddingBlessCard_Content : NetMonoBehaviour
{
    [SerializeField]
    private OverlappedGrid m_StyleOverlapped;//祝福卡样式
    [SerializeField]
    private UILabel m_GroomName;//新郎名字
    [SerializeField]
    private UILabel m_BrideName;//新娘名字
    [SerializeField]
    private UILabel m_CoupleData;//结婚伴侣时间
    [SerializeField]
    private UILabel m_MarriageData;//确定婚礼时间
    [SerializeField]
    private UILabel m_BlessValue;//祝福值
    [SerializeField]
    private UILabel m_RankValue;//排行
    [SerializeField]
    private UILabel m_IntimacyValue;//亲密度
    [SerializeField]
    private UILabel m_LoveMedal;//爱情勋章
    [SerializeField]
    private Glob_UIPhoto m_BridePhoto;//新娘头像
    [SerializeField]
    private Glob_UIPhoto m_GroomPhoto;//新郎头像
    [SerializeField]
    private GameObject m_RemoveBtn;//切换祝福卡按钮
    [SerializeField]
    private UITexture m_BigCardStyle;//大祝福卡样式资源
    [SerializeField]
    private GameObject m_RingTexLoading;//戒指图片loading
    [SerializeField]
    private UITexture m_RingIcon;//戒指图片
    [SerializeField]
    private UnityEngine.GameObject m_RingBtn;//戒指点击区域
    [SerializeField]
    private UnityEngine.GameObject m_HeartSpriteObj;//爱心
    [SerializeField]
    private UnityEngine.GameObject m_TextureLoading;//祝福卡资源下载loading
    /// <summary>
    /// Root of the card's visible content. ShowCardContent toggles it, and InitBlessCardContentInfo
    /// always shows it.
    /// </summary>
    [SerializeField]
    GameObject m_CardContent;
    [SerializeField]
    private UnityEngine.GameObject m_EditorUI;//编辑UI
    [SerializeField]
    private UnityEngine.Vector3 m_RingListOpenPos = Vector3.zero;//图片选择器未打开时的位置
    [SerializeField]
    private UnityEngine.Vector3 m_RingListClosePos = Vector3.zero;//图片选择器关闭时的位置
    /// <summary>
    /// m_OpenEditorPos and m_CloseEditorPos are the local-position targets MoveToPos_ByiTween
    /// tweens the editor between. An own card also snaps the editor to the close position when it
    /// is initialised.
    /// </summary>
    [SerializeField]
    private UnityEngine.Vector3 m_OpenEditorPos = Vector3.zero;//编辑UI打开的位置
    [SerializeField]
    private UnityEngine.Vector3 m_CloseEditorPos = Vector3.zero;//编辑UI关闭的位置
    /// <summary>
    /// Kept active exactly while m_EditorIsOpen is true, through SetEditorBlocking.
    /// </summary>
    [SerializeField]
    private UnityEngine.GameObject m_BlockingEditor;//编辑UI打开时的阻挡
    [SerializeField]
    private UIImageButton m_EditorBtn;//编辑UI按钮

    [SerializeField]
    private UnityEngine.GameObject m_goPhotoWall;//照片墙按钮节点，苹果上屏蔽

    /// <summary>
    /// 祝福卡信息
    /// </summary>
    WeddingBlessCardInfo m_cardInfo;

    /// <summary>
    /// 角色信息
    /// </summary>
    PlayerCardInfo m_playerCardInfo;

    /// <summary>
    /// 当前戒指的贴图路径
    /// </summary>
    string m_strRingTexName;

    /// <summary>
    /// 当前祝福卡样式的资源名字
    /// </summary>
    string m_MainStyleName;

    /// <summary>
    /// 是否打开自己的祝福卡
    /// </summary>
    bool m_IsOpenOwnBless;

    /// <summary>
    /// 编辑界面是否已经打开
    /// </summary>
    bool m_EditorIsOpen;

    /// <summary>
    /// 换取祝福卡颜色
    /// </summary>
    BlessCardStyleInfo m_ReleaseInfo;

    /// <summary>
    /// 当前使用祝福卡样式
    /// </summary>
    BlessCardStyleInfo m_CurrentStyleInfo;

    /// <summary>
    /// 上一次的祝福卡信息
    /// </summary>
    BlessCardStyleInfo m_PreStyleInfo;

    /// <summary>
    /// 倒计时
    /// </summary>
    public float m_CutDownTime = 0;

    /// <summary>
    /// 祝福卡背景将要打开一次后再重新打开时，不需要重新排序（说明：现将场景中的每个祝福卡背景都打开一次后，不需要再次排序）
    /// </summary>
    bool m_NotFirstOpenEditorUI;

    /// <summary>
    /// 是否需要重新对祝福卡风格进行排序（使已拥有的祝福卡排在前面）
    /// </summary>
    bool m_NeedSortStyle;

    /// <summary>
    /// 婚礼祝福墙，新娘id
    /// </summary>
    uint m_BrideID;

    /// <summary>
    /// 婚礼祝福墙，新郎id
    /// </summary>
    uint m_GroomID;

    /// <summary>
    /// 图片背景表格的大小
    /// </summary>
    Vector3 m_StyleTexScale = new Vector3(724, 460, 1);

	/// <summary>
	/// 逻辑上应该属于哪个界面
	/// </summary>
    public UIFlag BelongToID
    {
        // Read by OnClickRingBox to choose how the ring window is parented, and by RequestInfoCard
        // to choose what closes when an info card is shown.
        get;
        set;
    }

    /// <summary>
    /// 初始化祝福卡信息
    /// </summary>
    /// <param name="cardInfo">祝福卡信息</param>
    /// <param name="playerCardInfo">角色信息 传NULL的时候显示自己的</param>
    public void InitBlessCardContentInfo(WeddingBlessCardInfo cardInfo, PlayerCardInfo playerCardInfo = null)
    {
        // Stops a photo load still running for the previous card before its data is cleared and
        // replaced.
        StopCoroutine("LoadPhoto");
        // Must run before m_cardInfo is assigned, because clearing sets m_cardInfo to null and
        // resets every flag, including m_EditorIsOpen.
        ClearBlessCardContentData();
        ShowCardContent(true);
        m_playerCardInfo = playerCardInfo;
        m_cardInfo = cardInfo;
        if (cardInfo != null)
        {
            // A card counts as the viewer's own only when its couple id matches the local pair id
            // and no player info was passed. For example, the local couple's card opened with a
            // PlayerCardInfo from an info card is shown read-only.
            if (CoupleData.m_pairId == cardInfo.m_coupleId && playerCardInfo == null)
            {
                m_IsOpenOwnBless = true;
            }
            else
            {
                m_IsOpenOwnBless = false;
            }
            if (m_EditorUI != null)
            {
                if (m_IsOpenOwnBless)
                {
                    m_EditorUI.SetActive(true);
                    // The editor starts collapsed. m_EditorIsOpen was reset to false by the clear,
                    // so the next toggle in MoveToPos_ByiTween opens it.
                    m_EditorUI.transform.localPosition = m_CloseEditorPos;
                }
                else
                {
                    m_EditorUI.SetActive(false);
                }
            }
            if (m_RemoveBtn != null)
            {
                m_RemoveBtn.SetActive(m_IsOpenOwnBless);
            }
            if (m_RingBtn != null)
            {
                m_RingBtn.SetActive(m_IsOpenOwnBless);
            }
            if (m_HeartSpriteObj != null)
            {
                // The heart appears only on other couples' cards, the cases where the ring and
                // switch buttons are hidden.
                m_HeartSpriteObj.SetActive(!m_IsOpenOwnBless);
            }
            if (m_TextureLoading != null)
            {
                m_TextureLoading.gameObject.SetActive(false);
            }
            // With m_EditorIsOpen false after the clear, this hides the blocker.
            SetEditorBlocking();
            //刷新祝福卡样式
            BlessCardStyleInfo cardStyle = BlessCardData.GetStyleInfoByID(cardInfo.m_StyleId);
            // Stored even when the lookup returns null. ChangeCardStyle and OnSelectCardStyle then
            // do nothing, because both require a current style.
            m_CurrentStyleInfo = cardStyle;
            if (cardStyle != null)
            {
                // Applied synchronously from an already loaded texture (falling back to style 1),
                // unlike the asynchronous load SetCardStyle uses for later changes.
                SetBlessCardStyle(cardStyle.m_BigTextureName);
            }
            // When a small role id is set, the bride label always gets the small role's name. For
            // example, if the small role id equals the male role id, the bride label shows the
            // male name and the groom label shows the female name.
            if (cardInfo.m_nSmallRoleId != 0)
            {
                if (cardInfo.m_nSmallRoleId == cardInfo.m_femaleRoleId)
                {
                    m_BrideName.text = cardInfo.m_femaleRoleName;
                    m_GroomName.text = cardInfo.m_maleRoleName;
                }
                else
                {
                    m_BrideName.text = cardInfo.m_maleRoleName;
                    m_GroomName.text = cardInfo.m_femaleRoleName;
                }
            }
            else
            {
                m_GroomName.text = cardInfo.m_maleRoleName;
                m_BrideName.text = cardInfo.m_femaleRoleName;
            }
            // The stored value is cast to int, converted through
            // CommonFunc.GetDateTimeByInt32From1970 and formatted as yyyy-MM-dd.
            m_CoupleData.text = CommonFunc.GetDateTimeByInt32From1970((int)cardInfo.m_coupleData).ToString("yyyy-MM-dd");
            // A zero marriage date is treated as unset and shows the placeholder tip instead of a
            // date.
            if (cardInfo.m_marriageData != 0)
            {
                m_MarriageData.text = CommonFunc.GetDateTimeByInt32From1970((int)cardInfo.m_marriageData).ToString("yyyy-MM-dd");
            }
            else
            {
                m_MarriageData.text = SystemTips.GetTipsContent("BlessCardNoContent");
            }

            m_BlessValue.text = cardInfo.m_blessingValue.ToString();
            // 显示当前背景的显示，直接读取道具数量
            if (m_IsOpenOwnBless)
            {
                // RefreshloveMedal counts items in the local main player's inventory, so the
                // number is shown only on the viewer's own card.
                RefreshloveMedal();
            }
            else
            {
                m_LoveMedal.text = SystemTips.GetTipsContent("BlessCardNoContent");
            }
            // 刷新显示戒指贴图
            OnRefreshRingTex();
            // Zero or negative rank ids are shown as unranked.
            if (cardInfo.m_rankId <= 0)
            {
                m_RankValue.text = SystemTips.GetTipsContent("No_Ranking");
            }
            else
            {
                m_RankValue.text = cardInfo.m_rankId.ToString();
            }
            m_IntimacyValue.text = cardInfo.m_intimacy.ToString();
        }

        // This runs even when cardInfo is null.
        if (null != m_goPhotoWall)
        {
            //苹果上屏蔽照片墙
            m_goPhotoWall.SetActive(!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos));
        }

        // Started by name so StopCoroutine("LoadPhoto") can stop it. With a null card the
        // coroutine ends at once.
        StartCoroutine("LoadPhoto");
    }
    
    /// <summary>
    /// 显示 隐藏祝福卡内容本身
    /// </summary>
    public void ShowCardContent( bool isOpen )
    {
        if( m_CardContent != null ) {
            m_CardContent.SetActive( isOpen );
        }
    }
    
    /// <summary>
    /// 外部刷新祝福卡的样式
    /// </summary>
    /// <param name="styleID">样式id</param>
    public void RefreshBlessCardStyle(int styleID )
    {
        // Goes through ChangeCardStyle, so it does nothing when no style is current or the id
        // equals the current style.
        ChangeCardStyle(styleID);
    }

    /// <summary>
    /// 清理祝福卡数据
    /// </summary>
    public void ClearBlessCardContentData()
    {
        // Resets every cached style grid item before the card's own labels and state are cleared.
        ClearStyleItem();
        m_GroomName.text = string.Empty;
        m_BrideName.text = string.Empty;
        m_CoupleData.text = string.Empty;
        m_MarriageData.text = string.Empty;
        m_BlessValue.text = string.Empty;
        m_RankValue.text = string.Empty;
        m_IntimacyValue.text = string.Empty;
        m_cardInfo = null;
        m_ReleaseInfo = null;
        m_CurrentStyleInfo = null;
        m_PreStyleInfo = null;
        // The release methods use m_strRingTexName and m_MainStyleName to free textures and then
        // empty those names. A second clear therefore frees nothing more.
        ReleaseAllPhoto();
        ReleaseRing();
        ReleaseCardStyle();
        m_IsOpenOwnBless = false;
        m_EditorIsOpen = false;
        // Resetting this makes the next editor opening sort the style list and rebuild the grid.
        m_NotFirstOpenEditorUI = false;
        m_NeedSortStyle = false;
    }

    /// <summary>
    /// 清除样式缓存
    /// </summary>
    private void ClearStyleItem()
    {
        if (null != m_StyleOverlapped)
        {
            WeddingCardStyleItem item = null;
            // Every link from the grid to its item cache is null-checked. Each cached object that
            // has a WeddingCardStyleItem component is cleared.
            if (null != m_StyleOverlapped && null != m_StyleOverlapped.Unit && null != m_StyleOverlapped.Unit.ItemMgr)
            {
                var temp = m_StyleOverlapped.Unit.ItemMgr.ItemCache;
                if (null != temp)
                {
                    for (int i = 0; i < temp.ItemList.Count; ++i)
                    {
                        item = temp.ItemList[i].GetComponent<WeddingCardStyleItem>();
                        if (null != item)
                        {
                            item.ClearItemData();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置背景样式
    /// </summary>
    /// <param name="styleInfo">新风格的信息</param>
    /// <param name="releaseInfo">资源需要释放掉的信息</param>
    private void SetCardStyle(BlessCardStyleInfo styleInfo, BlessCardStyleInfo releaseInfo)
    {
        // Kept until LoadTextureFinish, which frees this style's big texture only after the new
        // texture has been applied.
        m_ReleaseInfo = releaseInfo;
        if (m_TextureLoading != null)
        {
            m_TextureLoading.gameObject.SetActive(true);
            if (styleInfo != null)
            {
                // LoadTextureFinish receives the texture key when the asynchronous load completes.
                ExtraLoader.LoadExtraTextureAsync(styleInfo.m_BigTextureName, LoadTextureFinish);
            }
            else
            {
                m_TextureLoading.gameObject.SetActive(false);
                Debug.LogError("WeddingBlessCard_Content SetCardStyle can not be null!");
            }
        }
    }

    private void Update()
    {
        // m_CutDownTime is public and is not set anywhere in this class. When a positive value is
        // set, it drops by frame time each frame. For example, from 1.0 it reaches zero after
        // about one second, is clamped to 0 and broadcasts BTNCLICKDELAY with true once.
        if (m_CutDownTime > 0)
        {
            m_CutDownTime -= Time.deltaTime;
            if (m_CutDownTime <= 0)
            {
                m_CutDownTime = 0;
                Messenger<bool>.Broadcast("BTNCLICKDELAY", true, MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }
    }

    private void Start()
    {
        // Handlers by message: style select result, style activate result, select sync, item
        // refresh (ring), photo wall view result, photo frame and photo wall style results (both
        // recount medals), and activate sync.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SelectBlessCardStyleResult, OnSelectCardStyle);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ActivateBlessCardStyleResult, OnActivateCardStyle);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SelectBlessCardStyleSyn, OnSelectStyleSyn);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, OnRefreshItem);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ViewPhotoWallResult, OnViewPhotoWallResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OpenPhotoFrameResult, OnRefreshLoveMedal);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OpenPhotoWallStyleResult, OnActivateWallStyle);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ActivateBlessCardStyleSyn, OnActivateCardStyleSyn);
    }

    /// <summary>
    /// 当点击戒指按钮
    /// </summary>
    private void OnClickRingBox()
    {
        // Ring data is serialized before the ring window opens.
        WeddingRingData.SerializeRingData();
        // With no owning window the ring window opens on its own. Inside the blessing card window
        // it opens with the wedding hall and BelongToID. Otherwise it opens under BelongToID.
        if (BelongToID == UIFlag.ui_NULL)
        {
            UIMgr.ShowUISync(UIFlag.ui_weddingring, null);
        }
        else if (BelongToID == UIFlag.ui_weddingblesscard)
        {           
            UIMgr.ShowUISync(UIFlag.ui_weddingring, UIFlag.ui_weddinghall, null,BelongToID);
        }
        else
        {
            UIMgr.ShowUISync(UIFlag.ui_weddingring, BelongToID, null);
        }
    }

    /// <summary>
    /// 背景加载完成
    /// </summary>
    private void LoadTextureFinish(string strKey)
    {
        // Recorded even if loading failed, so ReleaseCardStyle later releases the texture under
        // this key.
        m_MainStyleName = strKey;
        Texture extraTexture = ExtraLoader.GetExtraTexture(strKey);
        if (m_BigCardStyle != null)
        {
            if (extraTexture != null)
            {
                m_BigCardStyle.mainTexture = extraTexture;
                m_BigCardStyle.cachedTransform.localScale = m_StyleTexScale;
                // The previous style's texture is freed only after the new one is on screen. If
                // the load fails, the old texture is kept and a tips box is shown instead.
                if (m_ReleaseInfo != null)
                {
                    ExtraLoader.ReleaseExtraTexture(m_ReleaseInfo.m_BigTextureName, null);
                }
            }
            else
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("BlessCardStyle_LoadError"));
            }
        }
        if (m_TextureLoading != null)
        {
            m_TextureLoading.SetActive(false);
        }
    }


    /// <summary>
    /// 戒指图片下载完成后回调
    /// </summary>
    private void LoadRingTexFin(string texName)
    {
        // On success the icon is scaled with CommonFunc.GetTextureScale. On failure the icon is
        // hidden. In both cases the spinner is turned off.
        Texture tex = IconLoader.GetTexture(texName);
        if (null != tex)
        {
            m_RingIcon.mainTexture = tex;
            m_RingIcon.transform.localScale = CommonFunc.GetTextureScale(tex);
            m_RingIcon.gameObject.SetActive(true);
        }
        else
        {
            m_RingIcon.gameObject.SetActive(false);
            Debug.Log("WeddingBlessCard_Content.LoadRingTexFin, there is no texture : " + texName);
        }
        m_RingTexLoading.SetActive(false);
    }


    /// <summary>
    /// 刷新物品
    /// </summary>
    private void OnRefreshItem(GameMsgBase msg)
    {
        // Any item refresh re-reads the wedding ring slot, so the icon follows the currently
        // equipped ring.
        OnRefreshRingTex();
    }

    /// <summary>
    /// 刷新戒指贴图
    /// </summary>
    private void OnRefreshRingTex()
    {
        if (m_RingIcon != null && m_RingTexLoading != null)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null && player.RoleItem != null && m_IsOpenOwnBless)
            {
                // Reads slot 0 of the wedding ring column and casts it to CEquipItem.
                CEquipItem ringItem = (CEquipItem)player.RoleItem.GetItemByPos(Item_Column.ItemPlayerColumn_WeddingRing, 0);
                if (ringItem != null)
                {
                    m_strRingTexName = ringItem.m_ItemInfo.m_strIcon;
                    // CurRingId holds the ring's item type while the icon is shown. ReleaseRing
                    // and ReleaseCardStyle reset it to 0.
                    BlessCardData.CurRingId = ringItem.m_ItemInfo.m_nType;
                    m_RingIcon.gameObject.SetActive(false);
                    m_RingTexLoading.SetActive(true);
                    // The icon stays hidden and the spinner shows until LoadRingTexFin runs.
                    IconLoader.LoadTextureAsync(m_strRingTexName, LoadRingTexFin);
                }
                else
                {
                    m_RingTexLoading.SetActive(false);
                    m_RingIcon.gameObject.SetActive(false);
                }
            }
            else
            {
                m_RingTexLoading.SetActive(false);
                m_RingIcon.gameObject.SetActive(false);
            }
        }


    }

    /// <summary>
    /// 释放掉祝福卡样式
    /// </summary>
    private void ReleaseCardStyle()
    {
        // Guarded by the stored name, so calling this again after a release does nothing.
        if (!string.IsNullOrEmpty(m_MainStyleName))
        {
            ExtraLoader.ReleaseExtraTexture(m_MainStyleName, null);
            m_BigCardStyle.mainTexture = null;
            m_MainStyleName = string.Empty;
            BlessCardData.CurRingId = 0;
        }
    }

    /// <summary>
    /// 释放掉戒指
    /// </summary>
    private void ReleaseRing()
    {
        if (!string.IsNullOrEmpty(m_strRingTexName))
        {
            IconLoader.ReleaseTexture(m_strRingTexName, LoadRingTexFin);
            m_RingIcon.mainTexture = null;
            m_RingIcon.gameObject.SetActive(false);
            m_strRingTexName = string.Empty;
            BlessCardData.CurRingId = 0;
        }
    }

    /// <summary>
    /// 释放掉所有的照片资源
    /// </summary>
    private void ReleaseAllPhoto()
    {
        // The coroutine is stopped first so no portrait is loaded after the photos are released.
        StopCoroutine("LoadPhoto");
        if (m_BridePhoto != null)
        {
            m_BridePhoto.ReleasePhoto();
        }
        if (m_GroomPhoto != null)
        {
            m_GroomPhoto.ReleasePhoto();
        }
    }

    /// <summary>
    /// 加载照片
    /// </summary>
    private IEnumerator LoadPhoto()
    {
        // Fills m_BrideID and m_GroomID, which OnClickBridePhoto and OnClickScanGroomPhoto also
        // use. Both portraits load one after the other.
        if (m_cardInfo != null)
        {
            // 婚礼祝福墙上，男女共用的信息以roleId放在男性位置，此时新郎就是另外一个roleid，新娘就是小号id
            // 图片的类型，如果roleId放在小号类型上的icon就要将性别替换成roleId的
            m_BrideID = 0;
            m_GroomID = 0;
            Sex_Type brideSexType = Sex_Type.None;
            Sex_Type groomSexType = Sex_Type.None;
            // Small role example: small id 7 equals female id 7 and male id 9, so bride is 7 and
            // groom is 9. With small sex Male, both portraits load as Male. With any small sex
            // other than Male or Female, both stay None.
            if (m_cardInfo.m_nSmallRoleId != 0)
            {
                // 小号男或者小号女
                m_BrideID = m_cardInfo.m_nSmallRoleId;
                if (m_cardInfo.m_nSmallRoleId == m_cardInfo.m_femaleRoleId)
                {
                    m_GroomID = m_cardInfo.m_maleRoleId;
                }
                else
                {
                    m_GroomID = m_cardInfo.m_femaleRoleId;
                }
                if (m_cardInfo.m_nSmallSex == (byte)Sex_Type.Male)
                {
                    brideSexType = Sex_Type.Male;
                    groomSexType = Sex_Type.Male;
                }
                else if (m_cardInfo.m_nSmallSex == (byte)Sex_Type.Female)
                {
                    brideSexType = Sex_Type.Female;
                    groomSexType = Sex_Type.Female;
                }
            }
            else
            {
                // Without a small role, the female role becomes the bride and the male role the
                // groom, each with its own sex.
                m_BrideID = m_cardInfo.m_femaleRoleId;
                brideSexType = Sex_Type.Female;
                m_GroomID = m_cardInfo.m_maleRoleId;
                groomSexType = Sex_Type.Male;
            }
            if (m_BridePhoto != null)
            {
                // The inner enumerator is advanced by hand and this coroutine yields one frame per
                // step, discarding the inner yielded values. The bride's load therefore finishes
                // before the groom's starts.
                System.Collections.IEnumerator itor = m_BridePhoto.LoadPhoto(m_BrideID, brideSexType, PhotoType.Small);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            if (m_GroomPhoto != null)
            {
                System.Collections.IEnumerator itor = m_GroomPhoto.LoadPhoto(m_GroomID, groomSexType, PhotoType.Small);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// 打开或合上
    /// </summary>
    private void MoveToPos_ByiTween()
    {
        if (m_EditorUI != null)
        {
            Vector3 objectPos = Vector3.zero;
            // The flag is flipped before SetEditorBlocking so the blocker matches the new state as
            // soon as the tween starts.
            if (m_EditorIsOpen)
            {
                m_EditorIsOpen = false;
                objectPos = m_CloseEditorPos;
                SetEditorBlocking();
            }
            else
            {
                m_EditorIsOpen = true;
                objectPos = m_OpenEditorPos;
                SetEditorBlocking();
            }
            // A running move tween is stopped first, so repeated clicks restart the move toward
            // the new target and do not run two tweens at once.
            iTween.Stop(m_EditorUI, "move");
            Hashtable moveTable = new Hashtable();
            // A 0.5-second move in local space to the chosen position.
            moveTable.Add("time", 0.5f);
            moveTable.Add("islocal", true);
            moveTable.Add("position", objectPos);
            moveTable.Add("oncompletetarget", gameObject);
            iTween.MoveTo(m_EditorUI, moveTable);
        }
    }
    /// <summary>
    /// 设置编辑界面的阻挡
    /// </summary>
    private void SetEditorBlocking()
    {
        if (m_BlockingEditor != null)
        {
            m_BlockingEditor.gameObject.SetActive(m_EditorIsOpen);
        }
    }

    /// <summary>
    /// 点击照片墙
    /// </summary>
    void OnClickPhotoWall()
    {
        if (m_cardInfo != null)
        {
            // The own card opens the photo wall directly. Otherwise a view request is sent and
            // OnViewPhotoWallResult opens the wall. The role id comes from the player info if one
            // was passed, or else from the card's male role.
            if (m_cardInfo.m_coupleId == CoupleData.m_pairId && m_playerCardInfo == null)
            {
                PhotoWallWndParam param = new PhotoWallWndParam(m_cardInfo);
                UIMgr.ShowUISync(UIFlag.ui_photowall, param, UIFlag.ui_weddinghall);
            }
            else
            {
                NetworkMgr.SendMsg(new GameMSG_C2S_ViewPhotoWall()
                {
                    m_nPairID = m_cardInfo.m_coupleId,
                    m_nRoleID = (m_playerCardInfo != null) ? m_playerCardInfo.m_nRoleID : m_cardInfo.m_maleRoleId
                });
            }
        }
    }

    /// <summary>
    /// 关闭编辑UI
    /// </summary>
    private void OnCloseEditor()
    {
        // MoveToPos_ByiTween toggles the editor, so this closes it only when the editor is
        // currently open.
        MoveToPos_ByiTween();
        // If the displayed style differs from the style id stored in
        // BlessCardData.m_BlessCardInfo, the card switches back to the stored style.
        if (m_CurrentStyleInfo != null
            && BlessCardData.m_BlessCardInfo != null
            && BlessCardData.m_BlessCardInfo.m_StyleId != m_CurrentStyleInfo.m_StyleID)
        {
            ChangeCardStyle(BlessCardData.m_BlessCardInfo.m_StyleId);
        }
    }

    /// <summary>
    /// 点击切换祝福卡
    /// </summary>
    private void OnClickChangeStyle()
    {
        // The first opening since the last clear sorts the list and rebuilds the grid. Later
        // openings rebuild only when m_NeedSortStyle was set by a select, activate or sync
        // message. Otherwise only the existing items' state is refreshed.
        if (!m_NotFirstOpenEditorUI)//本次登录时还未打开过编辑UI(优化)
        {
            BlessCardData.SortStyleList();
            m_NotFirstOpenEditorUI = true;
            RefreshStyleGrid();
        }
        else if (m_NeedSortStyle)//已经打开过编辑UI但是样式数据已经改变
        {
            BlessCardData.SortStyleList();
            m_NeedSortStyle = false;
            RefreshStyleGrid();
        }
        else
        {
            RefreshItems();
        }
        // The editor is toggled after the grid contents are ready.
        MoveToPos_ByiTween();
    }

    /// <summary>
    /// 下一页
    /// </summary>
    private void OnClickStyleNextPage()
    {
        if (m_StyleOverlapped != null)
        {
            // After paging, SetEditorBlocking reapplies the blocker for the current open state.
            m_StyleOverlapped.ShowNext();
            SetEditorBlocking();
        }
    }

    /// <summary>
    /// 上一页
    /// </summary>
    private void OnClickStylePrePage()
    {
        if (m_StyleOverlapped != null)
        {
            m_StyleOverlapped.ShowPre();
            SetEditorBlocking();
        }
    }

    /// <summary>
    /// 新娘头像点击
    /// </summary>
    void OnClickBridePhoto()
    {
        RequestInfoCard(m_BrideID);
    }

    /// <summary>
    /// 新郎头像点击
    /// </summary>
    void OnClickScanGroomPhoto()
    {
        RequestInfoCard(m_GroomID);
    }

    private void RequestInfoCard(uint id)
    {
        // An id of 0 means no portrait id was resolved (no card loaded or LoadPhoto not yet run),
        // so the click is ignored.
        if (id > 0)
        {
            Callback closeBoardCb = null;
            // Inside the blessing card window, showing the info card closes that window. Anywhere
            // else, it broadcasts PERSONBOARD_HIDEBIGBOARD.
            if (BelongToID == UIFlag.ui_weddingblesscard)
            {
                closeBoardCb = HideWedding;
            }
            else
            {
                closeBoardCb = HideBigBroad;
            }
            MainLogic.RequestViewInfocard(id, closeBoardCb);
        }
    }

    private void HideWedding()
    {
        UIMgr.CloseUI(UIMgr.GetUIWnd(UIFlag.ui_weddingblesscard));
    }

    private void HideBigBroad()
    {
        Messenger.Broadcast("PERSONBOARD_HIDEBIGBOARD");
    }

    /// <summary>
    /// 关闭戒指列表
    /// </summary>
    private void OnCloseRingList()
    {
        // Re-enables the editor button when the ring list closes.
        m_EditorBtn.isEnabled = true;
    }

    /// <summary>
    /// 设置祝福卡背景
    /// </summary>
    private void SetBlessCardStyle(string styleName)
    {
        // The requested name is stored even when the texture falls back to style 1's. A later
        // ReleaseCardStyle then releases under the requested name.
        m_MainStyleName = styleName;
        Texture tex = ExtraLoader.GetExtraTexture(styleName);
        if (tex == null)
        {
            BlessCardStyleInfo defaultInfo = BlessCardData.GetStyleInfoByID(1);
            tex = ExtraLoader.GetExtraTexture(defaultInfo.m_BigTextureName);
        }
        if (tex != null && m_BigCardStyle != null)
        {
            m_BigCardStyle.mainTexture = tex;
            m_BigCardStyle.cachedTransform.localScale = m_StyleTexScale;
        }
        else
        {
            Debug.LogError("WeddingBlessCard_Content SetBlessCardStyle gtTex can not be null!");
        }
    }

    /// <summary>
    /// 查看照片墙的回复
    /// </summary>
    private void OnViewPhotoWallResult(GameMsgBase msgBase)
    {
        GameMSG_S2C_ViewPhotoWallResult msg = msgBase as GameMSG_S2C_ViewPhotoWallResult;
        // A wall is shown only when the result is 0 and the style id is non-zero. Style id 0 shows
        // the no-photo-wall tip instead.
        if (msg != null && msg.m_nResult == 0)
        {
            if (msg.m_nStyleID != 0)
            {
                PhotoWallWndParam param = new PhotoWallWndParam(m_cardInfo, msg);
                UIMgr.ShowUISync(UIFlag.ui_photowall, param, UIFlag.ui_weddinghall);
            }
            else
            {
                string tips = SystemTips.GetTipsContent("PhotoWall_HasNoPhotoWall");
                TipsBoxMgr.ShowOKTipsBox(tips);
            }
        }
        else
        {
            string strError = string.Empty;
            if (msg != null && msg.m_nResult != 0)
            {
                // The error code's EErrorCode_photowall name is used as the tips key. A code not
                // in the enum gives a null name, so no box is shown and only the log line is
                // written.
                strError = Enum.GetName(typeof(EErrorCode_photowall), msg.m_nResult);
                if (!string.IsNullOrEmpty(strError))
                {
                    string tips = SystemTips.GetTipsContent(strError);
                    TipsBoxMgr.ShowOKTipsBox(tips);
                }
            }
            UnityEngine.Debug.Log("OnViewPhotoWallResult failed,error=" + strError);
        }
    }

    /// <summary>
    /// 变更祝福卡风格的回复
    /// </summary>
    private void OnSelectCardStyle(GameMsgBase msg)
    {
        GameMsg_S2C_SelectBlessCardStyleResult msgRoot = msg as GameMsg_S2C_SelectBlessCardStyleResult;
        if (msgRoot != null)
        {
            if (msgRoot.m_SelectResult == 0)
            {
                // Example: current style 3, selected 5. Style 3 becomes the release info, current
                // becomes 5, style 5's texture loads, and style 3's texture is freed when loading
                // finishes.
                if (m_CurrentStyleInfo != null && m_CurrentStyleInfo.m_StyleID != msgRoot.m_SelectStyleID)
                {
                    BlessCardStyleInfo tempInfo = m_CurrentStyleInfo;
                    m_CurrentStyleInfo = BlessCardData.GetStyleInfoByID(msgRoot.m_SelectStyleID);
                    m_PreStyleInfo = m_CurrentStyleInfo;
                    SetCardStyle(m_CurrentStyleInfo, tempInfo);
                }
                // Re-sorting is requested on every successful select, even when the id equals the
                // current style.
                m_NeedSortStyle = true;
                if (m_StyleOverlapped != null)
                {
                    m_StyleOverlapped.RefreshState();
                }
            }
            else
            {
                // The error tip key is built from the result code. For example, code 2 reads
                // "BlessCardError_2".
                string errorTips = SystemTips.GetTipsContent("BlessCardError_" + msgRoot.m_SelectResult.ToString());
                TipsBoxMgr.ShowOKTipsBox(errorTips);
            }
        }
    }

    /// <summary>
    /// 点击信纸中的激活
    /// </summary>
    private void OnActivateCardStyle(GameMsgBase msg)
    {
        GameMsg_S2C_ActivateBlessCardStyleResult msgRoot = msg as GameMsg_S2C_ActivateBlessCardStyleResult;
        if (msgRoot != null)
        {
            if (msgRoot.m_ActivateResult == 0)
            {
                // On success the medal count is re-read and the grid state refreshed, and a
                // re-sort is requested for the next editor opening.
                RefreshloveMedal();
                m_StyleOverlapped.RefreshState();
                SetEditorBlocking();
                m_NeedSortStyle = true;
            }
            else
            {
                string errorTips = SystemTips.GetTipsContent("BlessCardError_" + msgRoot.m_ActivateResult.ToString());
                TipsBoxMgr.ShowOKTipsBox(errorTips);
                // Result 4 refreshes the grid and blocker even though it is an error. Other error
                // codes only show the tip.
                if (msgRoot.m_ActivateResult == 4)
                {
                    m_StyleOverlapped.RefreshState();
                    SetEditorBlocking();
                }
            }
        }

    }

    /// <summary>
    /// 更新爱情勋章
    /// </summary>
    private void OnRefreshLoveMedal(GameMsgBase msg)
    {
        GameMSG_S2C_OpenPhotoFrameResult msgRoot = msg as GameMSG_S2C_OpenPhotoFrameResult;
        // Only a successful photo frame reply triggers a medal recount.
        if (msgRoot != null && msgRoot.m_nResult == 0)
        {
            RefreshloveMedal();
        }
    }

    /// <summary>
    /// 激活照片墙风格的回调
    /// </summary>
    private void OnActivateWallStyle(GameMsgBase msg)
    {
        GameMSG_S2C_OpenPhotoWallStyleResult msgRoot = msg as GameMSG_S2C_OpenPhotoWallStyleResult;
        if (msgRoot != null && msgRoot.m_nResult == 0)
        {
            RefreshloveMedal();
        }
    }

    /// <summary>
    /// 同步变更祝福卡风格的回复
    /// </summary>
    private void OnSelectStyleSyn(GameMsgBase msgBase)
    {
        GameMsg_S2C_SelectBlessCardStyleSyn msg = msgBase as GameMsg_S2C_SelectBlessCardStyleSyn;
        if (msg != null)
        {
            // Items are refreshed now. The new order appears only when the editor next opens and
            // sorts.
            m_NeedSortStyle = true;
            RefreshItems();
        }
    }

    /// <summary>
    /// 同步激活祝福卡
    /// </summary>
    private void OnActivateCardStyleSyn(GameMsgBase msgBase)
    {
        GameMsg_S2C_ActivateBlessCardStyleSyn msg = msgBase as GameMsg_S2C_ActivateBlessCardStyleSyn;
        if (msg != null)
        {
            m_NeedSortStyle = true;
            // RefreshItems is passed to the tips box as its callback rather than called directly
            // here.
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("BlessCardActiveTips"), RefreshItems);
        }
    }

    /// <summary>
    /// 刷新样式表
    /// </summary>
    private void RefreshStyleGrid()
    {
        if (m_StyleOverlapped != null)
        {
            // The grid is rebuilt from the sorted list in BlessCardData, with this component
            // passed along as the second argument.
            m_StyleOverlapped.RefreshGrid(BlessCardData.m_SortStyleList, this);
        }
    }

    /// <summary>
    /// 刷新祝福卡格子中的内容
    /// </summary>
    private void RefreshItems()
    {
        if (m_StyleOverlapped != null)
        {
            m_StyleOverlapped.RefreshState();
        }
    }

    /// <summary>
    /// 外部主动切换祝福卡背景
    /// </summary>
    /// <param name="styleID">新的祝福卡背景ID</param>
    private void ChangeCardStyle(int styleID)
    {
        // No-op without a current style or when the id matches it. For example, current 1 and
        // request 1 does nothing, while current 1 and request 4 loads style 4 and frees style 1's
        // texture once style 4 is shown.
        if (m_CurrentStyleInfo != null && m_CurrentStyleInfo.m_StyleID != styleID)
        {
            m_PreStyleInfo = m_CurrentStyleInfo;
            m_CurrentStyleInfo = BlessCardData.GetStyleInfoByID(styleID);
            SetCardStyle(m_CurrentStyleInfo, m_PreStyleInfo);
        }
    }

    /// <summary>
    /// 更新爱情勋章的具体数据
    /// </summary>
    private void RefreshloveMedal()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleItem != null)
        {
            // The medal item id is taken from style 2's info. The label shows the total count of
            // that item across the main player's items, and is left unchanged if any lookup is
            // null.
            BlessCardStyleInfo info = BlessCardData.GetStyleInfoByID(2);
            if (info != null)
            {
                if (info.m_LoveMedal != null)
                {
                    uint totalLoveMedal = player.RoleItem.GetAllItemTotalCount(info.m_LoveMedal.m_nItemID);
                    m_LoveMedal.text = totalLoveMedal.ToString();
                }
            }
        }
    }
}
