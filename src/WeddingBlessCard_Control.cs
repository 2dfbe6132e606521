/*
 * Shows a wedding blessing card window: it loads the card's style texture, fills the card content
 * and builds two player models from server person-info replies. OnShowWnd takes the card info from
 * the window data and calls Inited. The texture callback chain ends in InitBlessCradContent, which
 * starts the ShowPlayers coroutine. ShowPlayers requests both roles' info and waits until
 * ShowBoyModel and ShowGirlModel set the ready flags. It then prepares paired couple animations
 * and plays a random pair, and PlayAinmationEvent re-arms a two-second timer in Update that plays
 * another pair. ClearData releases the animations and destroys both models on hide and refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Logic.WeddingBlessCard;

/// <summary>
/// 婚礼祝福卡
/// </summary>
public class WeddingBlessCard_Control : UIMenuWnd 
{
    #region 成员变量-通用
    /// <summary>
    /// Dock transform handed to PhotoCaptureControl.AttachPhotoCapture when the card belongs to the
    /// local married couple.
    /// </summary>
    [SerializeField]
    private Transform m_CaptureDock;

    /// <summary>
    /// The positions of this and m_ShowRectBR are the corners passed to CreateUIRoleCamera for the
    /// groom model.
    /// </summary>
    [SerializeField]
    private Transform m_ShowRectTL;

    [SerializeField]
    private Transform m_ShowRectBR;

    [SerializeField]
    private Camera m_ShowCamera;

    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControl;

    /// <summary>
    /// Objects deactivated by OnStartPhotoCallback and reactivated by OnEndPhotoCallback, so they
    /// stay out of a captured photo.
    /// </summary>
    [SerializeField]
    private GameObject[] m_HiddenUI;

    [SerializeField]
    private WeddingBlessCard_Content m_BlessCardContent;

    /// <summary>
    /// Loading indicator, active from the start of ShowPlayers until the animations are prepared or
    /// the animation-count check aborts.
    /// </summary>
    [SerializeField]
    private GameObject m_PlayerLoading;

    /// <summary>
    /// //贺卡玩家
    /// </summary>
    PlayerBase m_GroomPlayer;

    /// <summary>
    /// 贺卡玩家Id
    /// </summary>
    uint m_ModelPlayerId;

	/// <summary>
    /// //对象玩家
    /// </summary>
    PlayerBase m_BridePlayer;

	/// <summary>
	/// 对象玩家Id
	/// </summary>
	uint m_CouplePlayerId;

    /// <summary>
    /// 显示的祝福卡信息
    /// </summary>
    WeddingBlessCardInfo m_cardInfo;

    /// <summary>
    /// 男方角色是否加载完毕
    /// </summary>
    Boolean m_boyReady = false;

    /// <summary>
    /// 女方角色是否加载完毕
    /// </summary>
    Boolean m_girlReady = false;

    /// <summary>
    /// 爱情舞步相关
    /// </summary>
    bool startWatch = false;
    /// <summary>
    /// Seconds left before the next dance pair; Update counts it down only while startWatch is set,
    /// and both Update and PlayAinmationEvent reset it to 2.
    /// </summary>
    float interval = 2.0f;
    /// <summary>
    /// Boy and girl animation names are paired by index, so PlayAinmation needs both lists to have
    /// the same count.
    /// </summary>
    List<string> m_boyAniList;
    List<string> m_girlAniList;
    /// <summary>
    /// Both models are placed at this distant position and are seen only through the UI role
    /// camera.
    /// </summary>
    Vector3 m_playerPosition = new Vector3(-10000f, 0f, 0f);

    #endregion
    public override UIFlag UIID
    {
        get { return UIFlag.ui_weddingblesscard; }
    }


    /// <summary>
    /// Fires once per arming: with 0.02 s frames, interval drops below zero after about 100 frames,
    /// then startWatch is cleared before PlayAinmation runs, so another pair waits for the next
    /// PlayAinmationEvent.
    /// </summary>
    void Update()
    {
        if (startWatch)
        {
            interval -= Time.deltaTime;
            if (interval < 0)
            {
                interval = 2.0f;
                startWatch = false;
                PlayAinmation();
            }
        }
    }

    #region 消息回调
    protected override void OnEnable()
    {
        base.OnEnable();
        // The preview listener is added here and removed in OnDisable, so it only reacts while the
        // window is enabled.
        Messenger<bool>.AddListener("WEDDINGRING_PREVIEW_EVT", OnHandlePlayer);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Messenger<bool>.RemoveListener("WEDDINGRING_PREVIEW_EVT", OnHandlePlayer);
    }

    /// <summary>
    /// Needs ExData. Without it base.OnShowWnd is skipped and only an error is logged. If ExData is
    /// not a WeddingBlessCardInfo, m_cardInfo becomes null and Inited does nothing.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        if (null != wndData && null != wndData.ExData)
        {
            base.OnShowWnd(wndData);
            m_cardInfo = wndData.ExData as WeddingBlessCardInfo;
            Inited(m_cardInfo);
            Messenger<bool>.Broadcast("SHOW_BLESSINGCARD", true, MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else
        {
            Debug.LogError("Init UI_WeddingBlessCard fail");
        }
    }

    public override void OnHideWnd()
    {
        // The model coroutines are stopped before ClearData; otherwise a running ShowBoyModel or
        // ShowGirlModel could assign a new model and ready flag after the clear.
        PhotoCaptureControl.DettachPhotoCapture();
        this.StopCoroutine("ShowBoyModel");
        this.StopCoroutine("ShowGirlModel");
        this.StopCoroutine("ShowPlayers");
        ClearData();

        Messenger<bool>.Broadcast("SHOW_BLESSINGCARD", false, MessengerMode.DONT_REQUIRE_LISTENER);
        base.OnHideWnd();
    }

    /// <summary>
    /// Rebuilds from the stored m_cardInfo; ClearData runs first so the old models and animations
    /// are released before new ones are created.
    /// </summary>
    public override void OnRefreshWnd()
    {
        ClearData();
        Inited(m_cardInfo);
        base.OnRefreshWnd();
    }

    #endregion

    #region 协议处理
    void Start()
    {
        // Person-info replies feed the model coroutines, all four separation and divorce messages
        // close the window, and child replies go to CreatModelByAttr.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetPersonInfoResult, OnGetPersonInfoResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestSeparateSuc, NotifyBeSeparated);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestDivorceSuc, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyBeSeparated, NotifyBeSeparated);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyDivorced, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetChildByParentIDRes, CreatModelByAttr);
    }
    #endregion

    /// <summary>
    /// 初始化UI
    /// </summary>
    /// <param name="cardInfo">卡信息</param>
    private void Inited(WeddingBlessCardInfo cardInfo)
    {
        // Stops any previous model build, and hides the card content until a texture has loaded.
        // With no style info for the card's style id nothing is loaded and the content stays
        // hidden.
        this.StopCoroutine("ShowBoyModel");
        this.StopCoroutine("ShowGirlModel");
        this.StopCoroutine("ShowPlayers");
        if (null != cardInfo)
        {
            BlessCardStyleInfo styleInfo = BlessCardData.GetStyleInfoByID(cardInfo.m_StyleId);
            if (m_BlessCardContent != null)
            {
                m_BlessCardContent.ShowCardContent(false);
            }
            if (null != styleInfo)
            {
                ExtraLoader.LoadExtraTextureAsync(styleInfo.m_BigTextureName, LoadTextureFinish);
            }
        }
    }

    /// <summary>
    /// On failure it falls back to style ID 1's big texture. That load uses LoadAsyncFinish as its
    /// callback, so a second failure ends in an error tip instead of another retry.
    /// </summary>
    private void LoadTextureFinish(string strKey)
    {
        Texture cardTexture = ExtraLoader.GetExtraTexture(strKey);
        if (cardTexture != null)
        {
            InitBlessCradContent();
        }
        else
        {
            BlessCardStyleInfo styleInfo = BlessCardData.GetStyleInfoByID(1);   //加载默认样子的CardStyle
            if (null != styleInfo)
            {
                ExtraLoader.LoadExtraTextureAsync(styleInfo.m_BigTextureName, LoadAsyncFinish);
            }
        }
    }

    /// <summary>
    /// If even the fallback texture is missing, the OK button of the tip closes this window.
    /// </summary>
    private void LoadAsyncFinish(string strKey)
    {
        Texture cardTexture = ExtraLoader.GetExtraTexture(strKey);
        if (cardTexture != null)
        {
            InitBlessCradContent();
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("GetBlessStyle_Error"), CloseBlessCardUI);
        }
    }

    private void CloseBlessCardUI()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// 加载祝福卡的内容信息
    /// </summary>
    private void InitBlessCradContent()
    {
        if (m_BlessCardContent != null)
        {
            m_BlessCardContent.BelongToID = this.UIID;
            m_BlessCardContent.InitBlessCardContentInfo(m_cardInfo);
        }

        // Photo capture is attached only when the card is the local player's own: they have a
        // couple, are married, and their pair id equals the card's couple id.
        if (null != m_cardInfo && CoupleData.m_HasCouple && CoupleData.m_MyCoupleInfo.m_HasMarried && CoupleData.m_pairId == m_cardInfo.m_coupleId)
        {
            PhotoCaptureControl.AttachPhotoCapture(m_CaptureDock, false, OnStartPhotoCallback, OnEndPhotoCallback);
        }
        // Started by name so the StopCoroutine("ShowPlayers") calls in Inited and OnHideWnd can
        // stop it.
        this.StartCoroutine("ShowPlayers");
    }

    /// <summary>
    /// 获取person信息
    /// </summary>
    /// <param name="roleID"></param>
    private void GetPersonInfo(uint roleID)
    {
        GameMsg_C2S_GetPersonInfo msg = new GameMsg_C2S_GetPersonInfo()
        {
            m_RoleID = roleID
        };
        NetworkMgr.SendMsg(msg);
    }



	#region 爱情舞步相关
	/// <summary>
	/// Both replies come back through OnGetPersonInfoResult, which routes them by sex to the model
	/// coroutines. The loop then polls once per frame until both ready flags are set, and keeps
	/// waiting with the loading indicator on if either model never arrives.
	/// </summary>
	private IEnumerator ShowPlayers()
	{
        m_PlayerLoading.SetActive(true);
        //请求角色数据信息
        if (m_cardInfo != null)
        {
            GetPersonInfo(m_cardInfo.m_maleRoleId);
            GetPersonInfo(m_cardInfo.m_femaleRoleId);
        }
        while (!m_boyReady || !m_girlReady)
        {
            yield return null;
        }
        CoupleAni coupleAni = new CoupleAni();
        // Each list is built from its own side, with that player passed first and the partner
        // second; the second argument marks the groom's side.
        m_boyAniList = coupleAni.GetListCoupleAni(true, true, m_GroomPlayer, m_BridePlayer);
        m_girlAniList = coupleAni.GetListCoupleAni(true, false, m_BridePlayer, m_GroomPlayer);

        // The lists are played by shared index, so a count mismatch stops here with the loading
        // indicator hidden and no animation started.
        if (m_boyAniList.Count != m_girlAniList.Count)
        {
            Debug.LogError("WeddingBlessCard_Control couple animation data error");
            m_PlayerLoading.SetActive(false);
            yield break;
        }

        IEnumerator itor = null;

        // Preparation steps through each style's iterator one step per frame, groom first and then
        // bride; a missing style is only logged and its side is skipped.
        PlayerWorldStyle boyStyle = (PlayerWorldStyle)m_GroomPlayer.RoleStyle;
        if (boyStyle != null)
        {
            itor = boyStyle.PrepareCoupleAnimation(true, this.gameObject, m_boyAniList);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            Debug.LogError("Boy PlayerWorldStyle can not be null.");
        }

        PlayerWorldStyle girlStyle = (PlayerWorldStyle)m_BridePlayer.RoleStyle;
        if (girlStyle != null)
        {
            itor = girlStyle.PrepareCoupleAnimation(false, this.gameObject, m_girlAniList);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            Debug.LogError("Girl PlayerWorldStyle can not be null.");
        }
        // The first pair plays as soon as both sides are prepared; later pairs come from the
        // PlayAinmationEvent and Update timer.
        PlayAinmation();
		m_PlayerLoading.SetActive(false);
	}
	#endregion

    /// <summary>
    /// 离婚按钮事件
    /// </summary>
    void OnClickSeparateBtn()
    {
        if (CoupleData.m_HasCouple && CoupleData.m_MyCoupleInfo != null)
        {
            UIMgr.ShowUISync(UIFlag.ui_couple_separate, null, PreWndID);
        }
    }

    /// <summary>
    /// 关闭按钮事件
    /// </summary>
    void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }

    #region public function
    /// <summary>
    /// 清除数据
    /// </summary>
    private void ClearData()
    {
		// Every prepared animation name from both lists is released. Null lists add nothing, so
		// ClearData also works before any animations were prepared.
		m_BlessCardContent.ClearBlessCardContentData();
        m_boyReady = false;
        m_girlReady = false;
        List<String> tempBoyAniList = new List<String>();
        if (m_boyAniList!=null)
            tempBoyAniList.AddRange(m_boyAniList);
        List<String> tempGirlAniList = new List<String>();
        if (m_girlAniList != null)
            tempGirlAniList.AddRange(m_girlAniList);
        List<String> aniList = new List<string>();
        aniList.AddRange(tempBoyAniList);
        aniList.AddRange(tempGirlAniList);
        for (int i = 0; i < aniList.Count; i++)
        {
            AnimationLoader.ReleaseSingleAnimation(aniList[i]);
        }

        
        startWatch = false;
        m_boyAniList = null;
        m_girlAniList = null;
        // Each field is set to null before DestroyPlayerImmediate, so the control no longer refers
        // to a player once its destruction has started.
        if (null != m_GroomPlayer)
        {
            PlayerBase temp = m_GroomPlayer;
            m_GroomPlayer = null;
            temp.DestroyPlayerImmediate();
        }
        if (null != m_BridePlayer)
        {
            PlayerBase temp = m_BridePlayer;
            m_BridePlayer = null;
            temp.DestroyPlayerImmediate();
        }
    }

    /// <summary>
    /// During capture the chat scroll animation and every object in m_HiddenUI are hidden;
    /// OnEndPhotoCallback restores them.
    /// </summary>
    private void OnStartPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);
        for (int i = 0; i < m_HiddenUI.Length; i++)
        {
            m_HiddenUI[i].SetActive(false);
        }
    }

    private void OnEndPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);
        for (int i = 0; i < m_HiddenUI.Length; i++)
        {
            m_HiddenUI[i].SetActive(true);
        }
    }

    #endregion

    #region PRIVATE FUNCTION
    /// <summary>
    /// 获取人物信息回包
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetPersonInfoResult(GameMsgBase msg)
    {
        // Any person-info reply is handled. A Male result builds the groom model and any other
        // result builds the bride model, using the sex from GetPersonSexType.
        GameMsg_S2C_GetPersonInfoResult result = msg as GameMsg_S2C_GetPersonInfoResult;
        if (null != result)
        {
            if (GetPersonSexType(result.personInfo) == Sex_Type.Male)
            {
                this.StartCoroutine("ShowBoyModel", result.personInfo);
            }
            else
            {
                this.StartCoroutine("ShowGirlModel", result.personInfo);
            }
        }
    }

    /// <summary>
    /// 被离婚请求、被离婚通知、已经离婚
    /// </summary>
    /// <param name="msg"></param>
    private void NotifyBeSeparated(GameMsgBase msg)
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// 收到服务器回包 生成带有特效的模型
    /// </summary>
    /// <param name="Msg"></param>
    private void CreatModelByAttr(GameMsgBase Msg)
    {
        GameMsg_S2C_GetChildByParentIDRes rec = Msg as GameMsg_S2C_GetChildByParentIDRes;
        // The child id is matched against the groom and bride role ids; no match leaves playerRole
        // null and nothing is created. For a married local couple with no small role id set, a
        // bride whose attributes say girl gives isBoy false and so isSmallRole true. When a small
        // role id is set, only the player with that id is treated as small.
        if (rec != null && rec.m_GetChildInfo != null && rec.m_GetChildInfo.BringOutID != 0)//bringOutId为0表示宠物数据未被创建，无法生成带有宠物特效的模型
        {
            uint bringOutId = rec.m_GetChildInfo != null ? rec.m_GetChildInfo.BringOutID : 0;
            if (bringOutId > 0)
            {
                bool isBoy = false;
                PlayerBase playerRole = null;
                if (bringOutId == m_ModelPlayerId)
                {
                    playerRole = m_GroomPlayer;
                }
                else if (bringOutId == m_CouplePlayerId)
                {
                    playerRole = m_BridePlayer;
                }
                if (playerRole != null)
                {
                    if (playerRole.RoleAttr != null)
                    {
                        isBoy = playerRole.RoleAttr.IsBoy;
                    }
                    bool isSmallRole = false;
                    if (CoupleData.m_MyCoupleInfo != null && CoupleData.m_MyCoupleInfo.m_HasMarried)
                    {
                        if (CoupleData.m_MyCoupleInfo.m_nSmallRoleId == 0)
                        {
                            isSmallRole = !isBoy;
                        }
                        else if (bringOutId == CoupleData.m_MyCoupleInfo.m_nSmallRoleId)
                        {
                            isSmallRole = true ;
                        }
                    }
                    ChildManager.CreatChildByMsg(rec.m_GetChildInfo, playerRole, GameLayer.Player_UI, ChildStageState.Normal, false, isSmallRole);
                }
            }
            else
            {
                Debug.LogError("WeddingBlessCard_Control.CreatModelByAttr bringOutId should larger than 0");
            }
        }
    }

    /// <summary>
    /// A non-zero small role id on the card overrides m_cSex. For example, with small role id 42
    /// the person with role id 42 counts as Female and any other person as Male. With 0, m_cSex is
    /// used.
    /// </summary>
    private Sex_Type GetPersonSexType(PersonInfo personInfo)
    {
        Sex_Type sexType = (Sex_Type)personInfo.m_cSex;
        if (m_cardInfo.m_nSmallRoleId != 0)
        {
            if (personInfo.m_nRoleId == m_cardInfo.m_nSmallRoleId)
            {
                sexType = Sex_Type.Female;
            }
            else
            {
                sexType = Sex_Type.Male;
            }
        }
        return sexType;
    }

    /// <summary>
    /// attr.m_bIsBoy comes from the real m_cSex, not from the routing sex, so an overridden role
    /// still keeps its own sex on the model. Physics are created one iterator step per frame before
    /// the model is positioned.
    /// </summary>
    private IEnumerator ShowBoyModel(PersonInfo m_PlayerInfo)
    {
        BriefAttr attr = new BriefAttr();
        attr.m_strRoleName = m_PlayerInfo.m_roleName;
        attr.m_bIsBoy = (m_PlayerInfo.m_cSex == (byte)Sex_Type.Male) ? true : false;
        attr.m_nSkinColor = m_PlayerInfo.m_cSkin;
        attr.m_nRoleID = m_PlayerInfo.m_nRoleId;
        m_GroomPlayer = PlayerManager.CreateLogic(attr, true, m_PlayerInfo.m_ItemPacket, m_PlayerInfo.m_GenePacket);
        IEnumerator itor = m_GroomPlayer.CreatePhysics(false, PhysicsType.Player);
        while (itor.MoveNext())
        {
            yield return null;
        }

        m_ModelPlayerId = m_PlayerInfo.m_nRoleId;
        m_GroomPlayer.cachedTransform.position = m_playerPosition;
        // Only the groom gets a UI role camera spanning the two rect corners, and only the groom
        // becomes the scrutinize target.
        m_GroomPlayer.CreateUIRoleCamera(m_ShowRectTL.position, m_ShowRectBR.position, m_ShowCamera);

        AllPlayBase tempAllBase = new AllPlayBase(m_GroomPlayer);
        m_ScrutinizeControl.TargetPlayer = tempAllBase;

        ChildManager.CreatNewChild(m_GroomPlayer);
        // The resize below runs in the same step as the ready flag, so ShowPlayers, which resumes
        // on a later frame, always sees the scaled model.
        m_boyReady = true;
        
        ResetRoleSize(m_GroomPlayer, Sex_Type.Male);
    }

    /// <summary>
    /// Unlike the groom, the bride gets no role camera of her own. Instead she is switched to World
    /// style and moved onto the Player_UI layer.
    /// </summary>
    private IEnumerator ShowGirlModel(PersonInfo info)
    {
        BriefAttr attr = new BriefAttr();
        attr.m_strRoleName = info.m_roleName;
        attr.m_bIsBoy = (info.m_cSex == (byte)Sex_Type.Male) ? true : false;
        attr.m_nSkinColor = info.m_cSkin;
        attr.m_nRoleID = info.m_nRoleId;
        m_BridePlayer = PlayerManager.CreateLogic(attr, true, info.m_ItemPacket, info.m_GenePacket);
        IEnumerator itor = m_BridePlayer.CreatePhysics(false, PhysicsType.Player);
        while (itor.MoveNext())
        {
            yield return null;
        }

		m_CouplePlayerId = info.m_nRoleId;
        m_BridePlayer.cachedTransform.position = m_playerPosition;
        m_BridePlayer.CurrentStyle = PlayerStyleType.World;
        m_BridePlayer.ChangeCurrentLayer(GameLayer.Player_UI, GameLayer.NONE);

        ChildManager.CreatNewChild(m_BridePlayer);
        m_girlReady = true;
        ResetRoleSize(m_BridePlayer, Sex_Type.Female);
    }

    #region 播放爱情舞步逻辑
    /// <summary>
    /// 播放动画
    /// </summary>
    private void PlayAinmation()
    {
        // One random index picks the pair from both lists, so matching dances play together. For
        // example, with 3 entries Random.Range returns 0, 1 or 2. An empty name skips only that
        // side.
        if (m_girlAniList.Count == m_boyAniList.Count)
        {
            int aniCount = m_girlAniList.Count;
            if (aniCount > 0)
            {
                int index = UnityEngine.Random.Range(0, aniCount);
                string boyAni = m_boyAniList[index];
				if (!string.IsNullOrEmpty(boyAni))
				{
					PlayerWorldStyle boyStyle = (PlayerWorldStyle)m_GroomPlayer.RoleStyle;
					if (boyStyle != null)
						boyStyle.PlaySingleAnimation(boyAni);
				}

				string girlAni = m_girlAniList[index];
				if (!string.IsNullOrEmpty(girlAni))
				{
					PlayerWorldStyle girlStyle = (PlayerWorldStyle)m_BridePlayer.RoleStyle;
					if (girlStyle != null)
						girlStyle.PlaySingleAnimation(girlAni);
				}
            }
        }
    }

    /// <summary>
    /// Restarts the 2-second countdown; Update then plays the next pair once it runs out.
    /// </summary>
    private void PlayAinmationEvent(AnimationEvent aEvent)
    {
        interval = 2.0f;
        startWatch = true;
    }
    #endregion

    /// <summary>
    /// 重设模型的大小
    /// </summary>
    /// <param name="player">角色</param>
    /// <param name="sexType">角色性别</param>
    private void ResetRoleSize(PlayerBase player, Sex_Type sexType)
    {
        // The groom is scaled by 1.058 on every axis; the bride keeps unit scale.
        Vector3 scale = Vector3.one;
        if (sexType == Sex_Type.Male)
        {
            scale = Vector3.one * 1.058f;
        }

        player.transform.localScale = scale;
    }

    /// <summary>
    /// Shows or hides both models' UI role cameras when the ring preview event is broadcast; a
    /// missing model is skipped.
    /// </summary>
    private void OnHandlePlayer(bool enabled)
    {

        if (m_GroomPlayer != null)
        {
            UIUtils.SetActive(m_GroomPlayer.UIRoleCamera, enabled);
        }
        if (m_BridePlayer != null)
        {
            UIUtils.SetActive(m_BridePlayer.UIRoleCamera, enabled);
        }
    }
    #endregion
}
