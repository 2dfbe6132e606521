/*
 * Drives one row of the chat list: it lays out the horn icon, label colour, VIP glow, voice
 * controls and title effect for a single ChatInfo. InitData is the entry point; it stores the line
 * split and font size first, because the CurChatInfo setter and SetVIPParticle use both to size
 * and place things. It then resets VIP, voice and title state. The title effect comes either from
 * an atlas sprite or from an effect loaded asynchronously and parented under the title node, and
 * the loaded title ID is cached so a reused row can skip the reload. Voice clicks go through
 * ChatUI_Ctrl.Singletion, which calls back into StartPlayVoice and EndVoice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.VIP;

/// <summary>
/// Also acts as the voice handler that ChatUI_Ctrl drives, so the controller can start and end the
/// speaking animation on a given row.
/// </summary>
public class ChatUI_ContentItem : MonoBehaviour, IChatVoiceHander {

    [SerializeField] private UILabel contentLabel;                      //聊天内容
    
    [SerializeField] private UISprite contentSprite;                    //喇叭icon
    [SerializeField] private UISprite vipSprite;                        //vip标志               
	[SerializeField] private Transform m_TransformTitleContent;			//标题父节点
	[SerializeField] private GameObject m_PrefabVIPParticle;			//vip特效组件
    [SerializeField] private UISprite m_VoiceBg;                        //语音底图背景
    [SerializeField] private GameObject m_Voice;                        //语音数据
    [SerializeField] private GameObject m_VoiceSprite;                  //语音的静态图片
    [SerializeField] private GameObject m_VocieAnimation;               //语音的动态效果
    [SerializeField] private UISprite m_HornContentSprite;              //世界和全局喇叭框:1.世界 2.全局  3.私聊 （与vip不一样）
    [SerializeField] private UISprite m_HornContent_TL;                 //世界和全局的坐上角位置
    [SerializeField] private UISprite m_HornContent_BR;                 //世界和全局喇叭框的右下角位置位置
    [SerializeField] private UISprite m_SpriteTitle;                    //标题
    [SerializeField] private DragablePanelItemShow m_DragPanelItemShow; //大喇叭类的Item（vip，环境）
    [SerializeField] private Transform m_EffectParent;                   //特效组件
	[SerializeField] private UIBoundsShow m_TitileBoundsShow;			//标题边界
    /// <summary>
    /// Popup used by the click handler; if it is left null, clicking the row does nothing.
    /// </summary>
    [HideInInspector] public FriendUI_OptionList m_FriendOptionList = null;
    /// <summary>
    /// Cleared to zero by DisableAll.
    /// </summary>
    [HideInInspector] public int m_OccupyCount = 0;                      //这条item占用的行数
    /// <summary>
    /// Per-line sprites that DisableAll hides one by one.
    /// </summary>
    [HideInInspector] public List<UISprite> m_ItemSprites =              //存储每行图标
        new List<UISprite>();
    /// <summary>
    /// Only the count is read here: it sets the horn icon's height offset and the VIP particle's
    /// vertical stretch.
    /// </summary>
    [HideInInspector] public List<string> m_LineContents;                //这条聊天信息分割成了多少行
    private ChatInfo m_CurChatInfo;                                      //当前Item的聊天信息
    /// <summary>
    /// Font size in pixels. It scales the horn offset, the title bounds height and the title effect
    /// (divided by 24).
    /// </summary>
    private int m_FontScale;
    private GameObject m_VIPParticle;
	/// <summary>
	/// These three cache the currently loaded title: the instance, the title ID it belongs to and
	/// the resource name to release later.
	/// </summary>
	private GameObject m_TransformTitle;								 //转正前的title特效
	private UInt32 m_TransformTitleID;
	private string m_TransformTitleRes;
    private string m_VoiceUrl = string.Empty;                            //语音的url
    /// <summary>
    /// Cleared by StopPlayVoice and set by StartPlayVoice.
    /// </summary>
    private bool m_AutoStop = true;
    /// <summary>
    /// 聊天内容的Label
    /// </summary>
    public UILabel ContentLabel {
        get {
            return contentLabel;
        }
    }

    /// <summary>
    /// 当前Item的聊天信息
    /// </summary>
    public ChatInfo CurChatInfo {
        get {
            return m_CurChatInfo;
        }
        set {
            // Assigning here also re-lays out the row, so m_LineContents and m_FontScale must
            // already be set, as InitData does.
            m_CurChatInfo = value;
            switch (m_CurChatInfo.Channel) {
                case ChatChannel.World:
                    contentSprite.enabled = true;
                    contentSprite.spriteName = "dalaba";

                    Vector3 vWorldPos = contentSprite.cachedTransform.localPosition;
                    vWorldPos.x = ChatParam.BigHornScale.x;
                    // Vertically centres the big horn on the text block. For example, 2 lines at
                    // font 24 give y = 2 + 24 - BigHornScale.y / 2.
                    vWorldPos.y = 2 + m_LineContents.Count * m_FontScale * 0.5f - ChatParam.BigHornScale.y * 0.5f;
                    contentSprite.cachedTransform.localPosition = vWorldPos;

                    contentSprite.cachedTransform.localScale = new Vector3(ChatParam.BigHornScale.x, ChatParam.BigHornScale.y, 1);
                    Vector3 vLabelWorldPos = contentLabel.cachedTransform.localPosition;
                    vLabelWorldPos.x = ChatParam.BigHornScale.x;
                    contentLabel.cachedTransform.localPosition = vLabelWorldPos;
                    // 0x58,0xc7,0xff becomes roughly (0.345, 0.780, 1.0) through GetColorHelp.
                    contentLabel.color = GetColorHelp(0x58, 0xc7, 0xff);
                
                    break;
                case ChatChannel.Global:
                    contentSprite.enabled = true;
                    contentSprite.spriteName = "xiaolaba";

                    Vector3 vGlobalPos = contentSprite.cachedTransform.localPosition;
                    // The small horn sits at two thirds of the big horn width, but the label still
                    // starts at the full big-horn width, so both horn types indent the text the
                    // same amount.
                    vGlobalPos.x = ChatParam.BigHornScale.x * 2 / 3f;
                    vGlobalPos.y = m_LineContents.Count * m_FontScale * 0.5f - ChatParam.SmallHornScale.y * 0.5f - 1;
                    contentSprite.cachedTransform.localPosition = vGlobalPos;
                    contentSprite.cachedTransform.localScale = new Vector3(ChatParam.SmallHornScale.x, ChatParam.SmallHornScale.y, 1);
                    //燕子飞到background下
                    Vector3 vLabelPos = contentLabel.cachedTransform.localPosition;
                    vLabelPos.x = ChatParam.BigHornScale.x;
                    contentLabel.cachedTransform.localPosition = vLabelPos;
                    contentLabel.color = GetColorHelp(0xff, 0xb6, 0x2e);
                    break;
                case ChatChannel.DanceGroup:
                    contentSprite.enabled = false;
                    contentSprite.cachedTransform.localPosition = Vector3.zero;
                    contentLabel.effectStyle = UILabel.Effect.None;
                    //燕子飞到background上
                    Vector3 vDancePos = contentLabel.cachedTransform.localPosition;
                    vDancePos.x = 0;
                    vDancePos.y = 0;
                    contentLabel.cachedTransform.localPosition = vDancePos;
                    //（98,255,0）绿色
                    contentLabel.color = GetColorHelp(98f, 255f, 0f);
                    break;
                // Every other channel hides the horn and resets the label to the origin.
                // SetChatChannelContColor only recolours System, Private and Current, so any other
                // channel keeps its previous label colour.
                default:
                    contentSprite.enabled = false;
                    contentSprite.cachedTransform.localPosition = Vector3.zero;
                    contentLabel.effectStyle = UILabel.Effect.None;
                    //燕子飞到background上
                    Vector3 vPos = contentLabel.cachedTransform.localPosition;
                    vPos.x = 0;
                    vPos.y = 0;
                    contentLabel.cachedTransform.localPosition = vPos;

                    SetChatChannelContColor(contentLabel, m_CurChatInfo.Channel);
                    if (m_CurChatInfo.Channel == ChatChannel.Current) {
                        // Current overrides the fixed colour from SetChatChannelContColor with the
                        // sender's chosen text colour.
                        contentLabel.color = CommonFunc.GetColor((eChatTextColor)m_CurChatInfo.TxtColor);
                    }
                    break;
            }
        }
    }

    public bool AutoStop {
        get {
            return m_AutoStop;
        }
    }

    public UISprite VIPSprite {
        get {
            return vipSprite;
        }
    }

    public UISprite VoiceBg {
        get {
            return m_VoiceBg;
        }
    }

    public GameObject VoiceSprite {
        get {
            return m_VoiceSprite;
        }
    }

    public GameObject VocieAnimation {
        get {
            return m_VocieAnimation;
        }
    }

    public UISprite HornSprite {
        get {
            return contentSprite;
        }
    }

    public UISprite HornContentSprite {
        get {
            return m_HornContentSprite;
        }
    }

    public UISprite HornContent_TL {
        get {
            return m_HornContent_TL;
        }
    }

    public UISprite HornContent_BR {
        get {
            return m_HornContent_BR;
        }
    }

    /// <summary>
    /// 语音的数据传送
    /// </summary>
    public GameObject VoiceGroup {
        get {
            return m_Voice;
        }
    }

    public string VoiceUrl {
        get {
            return m_VoiceUrl;
        }
    }

	public GameObject TransfromTitle
	{
		get { return m_TransformTitleContent.gameObject; }
	}

    public UISprite SpriteTitle
    {
        get { return m_SpriteTitle; }
    }

    /// <summary>
    /// 初始化大喇叭类的Item（vip,环境）的碰撞
    /// </summary>
    public void InitDragPanelShow(Transform dockTL, Transform dockBR) {
        // Does nothing when no drag item is wired up.
        if (m_DragPanelItemShow) {
            m_DragPanelItemShow.InitItem(dockTL, dockBR);
        }
    }
	public void SetPanelBounds(Transform transTL, Transform transBr)
	{
		// Skipped when the title bounds component is not assigned.
		if (m_TitileBoundsShow != null)
		{
			m_TitileBoundsShow.SetBounds(transTL, transBr);
		}
	}

    void Start(){
        GlobalFunc.SetFont(gameObject);
    }

    /// <summary>
    /// Stores the URL that EndVoice(string) compares against and turns the play button's collider
    /// on or off. The seconds value is not used here.
    /// </summary>
    public void SetVoiceInfo(string url,int seconds,bool needCollider) {
        m_VoiceUrl = url;
        m_VoiceBg.collider.enabled = needCollider;
    }
    #region 数据初始化
    /// <summary>
    /// Resets the row before it is refilled. It hides a leftover title sprite and clears the effect
    /// style, then applies the channel layout, VIP, voice and title, in that order.
    /// </summary>
    public void InitData(ChatInfo info, List<string> lineContents, int fontScale, Camera cam,UIPanel panel) {
        if(m_SpriteTitle != null && m_SpriteTitle.isActiveAndEnabled)
        {
            m_SpriteTitle.gameObject.SetActive(false);
        }

        contentLabel.effectStyle = UILabel.Effect.None;
        // Clears m_AutoStop only; the animation itself is reset later by InitVoice.
        StopPlayVoice();
        m_FontScale = fontScale;
        m_LineContents = lineContents;        //这条聊天信息之分割成了多少行
        CurChatInfo = info;                   //指定当前ITEM的聊天信息
        InitVIP();								//	初始化VIP
        InitVoice();							//   初始化语音
        // Runs after CurChatInfo is set because it reads the title ID from it.
        LoadTransformTitle();					// 加载称号特效
    }
    #endregion

    #region 消息按钮弹出事件
    /// <summary>
    /// 按钮点击事件
    /// </summary>
    private void OnChatShowItemClickEvent() {
        // Builds a FriendInfo for whoever is not the local player and opens the option popup.
        // System messages, and DanceGroup entries with no sender but an extra type, are ignored.
        if (m_FriendOptionList != null && null != m_CurChatInfo) {
            if (m_CurChatInfo.Channel == ChatChannel.System) {
                return;
            }
            if (m_CurChatInfo.SendRoleId == 0 && m_CurChatInfo.Channel == ChatChannel.DanceGroup && m_CurChatInfo.ExtraType != 0) {
                return;
            }

            UInt32 roleID = 0;
            String roleName = string.Empty;

            //确认rerRole
            UInt32 recRoleId = m_CurChatInfo.RecRoleId;
            // The recipient is the first candidate, which covers a message the local player sent
            // to someone else.
            if (recRoleId != 0 && !CommonLogicData.IsMainPlayer(recRoleId)) {
                roleID = recRoleId;
                roleName = m_CurChatInfo.RecRoleName;
            }

            //发送者，最终选择
            UInt32 sendRoleId = m_CurChatInfo.SendRoleId;
            // The sender then overrides the recipient whenever the sender is not the local player,
            // so for messages between two other players the sender is chosen.
            if (!CommonLogicData.IsMainPlayer(sendRoleId)) {
                roleID = sendRoleId;
                roleName = m_CurChatInfo.SendRoleName;
            }

            // 好友名称为空，返回
            if (string.IsNullOrEmpty(roleName)) {
                return;
            }

            PrideLor.Client.Network.Friend.FriendInfo pFriendInfo = new PrideLor.Client.Network.Friend.FriendInfo();
            pFriendInfo.m_nRoleID = roleID;
            pFriendInfo.m_strRoleName = roleName;
            pFriendInfo.m_nSex = (byte)m_CurChatInfo.ClickSex;
            // 设置VIP信息
            pFriendInfo.m_bIsVIP = m_CurChatInfo.m_bIsVIP;
            pFriendInfo.m_nVIPLevel = m_CurChatInfo.m_nVIPLevel;

            m_FriendOptionList.m_CurSelFriend = pFriendInfo;
            m_FriendOptionList.m_CurSelFriendType = FriendType.ChatContent;
            // The popup is anchored to this row's transform.
            m_FriendOptionList.Show(new OptionType[] { OptionType.Scan, OptionType.Private, OptionType.Add, OptionType.Forbid }, this.transform);
        }
    }
    #endregion

    /// <summary>
    /// 设置聊天消息信道的内容颜色
    /// </summary>
    private void SetChatChannelContColor(UILabel pLabel, ChatChannel nChannelID) {
        // Sets a fixed colour for System, Private and Current; any other channel leaves the label
        // colour unchanged.
        if (nChannelID == ChatChannel.System) {
            Color color = new Color(0.7255f, 0.07843f, 0.38431f, 1.0f);
            pLabel.color = color;
        }
        if (nChannelID == ChatChannel.Private) {
            Color color = new Color(0.88235f, 0.3451f, 0.98f, 1.0f);
            pLabel.color = color;
        }
        if (nChannelID == ChatChannel.Current) {
            Color color = new Color(0.9686f, 0.9686f, 0.9686f, 1.0f);
            pLabel.color = color;
        }
    }
    /// <summary>
    /// 小喇叭和大喇叭的描述字体的颜色转化
    /// </summary>
    private Color GetColorHelp(float r, float g, float b) {
        // Converts 0–255 byte values into Unity's 0–1 range, with alpha fixed at 1.
        float color1 = (float)(r / 255);
        float color2 = (float)(g / 255);
        float color3 = (float)(b / 255);
        return new Color(color1, color2, color3, 1.0f);
    }
    /// <summary>
    /// 把聊天框全部关闭
    /// </summary>
    public void DisableAll() {
        // Hides every line sprite but keeps them in the list so they can be reused.
        int length = m_ItemSprites.Count;
        for (int i = 0; i < length; i++) {
            m_ItemSprites[i].gameObject.SetActive(false);
        }
        m_OccupyCount = 0;
    }

    #region vip
    /// <summary>
    /// Only hides the VIP marker and glow. SetVIPParticle has to be called afterwards to show them
    /// again.
    /// </summary>
    public void InitVIP() {
        vipSprite.gameObject.SetActive(false);
        if (m_VIPParticle != null) {
            m_VIPParticle.SetActive(false);
        }
    }
    private void CreateVIPParticle()
    {
        // Created lazily on first use and kept for reuse. It copies the prefab's local position
        // and rotation after parenting so it lines up under m_EffectParent.
        m_VIPParticle = (GameObject)UnityEngine.Object.Instantiate(m_PrefabVIPParticle);
        m_VIPParticle.transform.parent = m_EffectParent;
        m_VIPParticle.transform.localPosition = m_PrefabVIPParticle.transform.localPosition;
        m_VIPParticle.transform.localRotation = m_PrefabVIPParticle.transform.localRotation;
    }

    public void SetVIPParticle(UInt16 nVIPLevel)
    {
        if (nVIPLevel <= 0 && nVIPLevel > VIPData.Instance.VIPMaxLevel)
        {
            return;
        }
        // The VIP glow is only shown for World and Global horn messages, and only when the level's
        // privilege enables the speaker font effect.
        if (CurChatInfo.Channel == ChatChannel.Global  || CurChatInfo.Channel == ChatChannel.World)
        {
            PrideLor.Client.Network.VIP.CVIPPrivilegeInfo privilegeInfo = VIPData.Instance.GetVIPPrivilegeInfoByLevel(nVIPLevel);
            if (privilegeInfo != null && privilegeInfo.m_bSpeakerFontEffe)
            {
                if (m_VIPParticle == null)
                {
                    CreateVIPParticle();
                }

                Vector3 vSacle = Vector3.one;
                vSacle = CommonFunc.GetRootScale(m_VIPParticle);
                // Stretches the glow vertically by the line count. For example, 3 lines triple the
                // root Y scale.
                vSacle.y *= m_LineContents.Count;
                m_VIPParticle.transform.localScale = vSacle;

                m_VIPParticle.SetActive(true);
            }
        }
    }
   
    #endregion

    #region 语音的处理
    private void OnVoicePlayClick() {
        // Does nothing if the chat controller singleton is not alive.
        if (ChatUI_Ctrl.Singletion != null) {
            ChatUI_Ctrl.Singletion.PlayVoice(this);
        }
    }
    /// <summary>
    /// Called by the controller. It swaps the static icon for the animation and marks the row for
    /// auto-stop.
    /// </summary>
    public void StartPlayVoice() {
        PlayVoiceAnimation();
        m_AutoStop = true;
    }
    private void PlayVoiceAnimation() {
        m_VoiceSprite.SetActive(false);
        m_VocieAnimation.SetActive(true);
    }

    public void StopPlayVoice() {
        m_AutoStop = false;
    }

    public void EndVoice(string url) {
        // Only ends the animation when the finished URL matches this row's clip, so other rows are
        // not affected. It throws if url is null.
        if (url.Equals(m_VoiceUrl)) {
            EndVoiceAnimation();
        }
    }
    public void EndVoice() {
        EndVoiceAnimation();
    }
    private void EndVoiceAnimation() {
        m_VocieAnimation.SetActive(false);
        m_VoiceSprite.SetActive(true);
    }
    private void InitVoice() {
        m_VoiceUrl = string.Empty;
        // Shows the voice group only for voice messages. The URL is cleared until SetVoiceInfo
        // supplies one.
        m_Voice.SetActive(m_CurChatInfo.m_nIsVoice);
        m_VocieAnimation.SetActive(false);
        m_VoiceSprite.SetActive(true);
    }
    #endregion
	#region effect
	/// <summary>
	/// Reloads only when the title ID changes. The previous effect is released first, and ID 0
	/// means no title.
	/// </summary>
	void LoadTransformTitle()
	{
		if (CurChatInfo != null)
		{
			if (m_TransformTitleID != CurChatInfo.m_TitleID)
			{
				ReleaseTransformTitle();

				m_TransformTitleID = CurChatInfo.m_TitleID;

				if (CurChatInfo.m_TitleID != 0)
				{
					//title effect
					PrideLor.Client.Data.Title.CTitleInfo titleInfo = PrideLor.Client.Data.StaticData.TitleDataMgr.GetTitleInfoByID(CurChatInfo.m_TitleID);
					if (titleInfo != null)
					{
						// Atlas titles are shown directly as a sprite, scaled to the sprite's
						// size; other titles load an effect asynchronously.
						if (titleInfo.m_RoomIconName.GetFlagType == PrideLor.Client.Data.Title.TitleResFrom.FromAtlas)
						{
							m_SpriteTitle.gameObject.SetActive(true);
							m_SpriteTitle.spriteName = titleInfo.m_RoomIconName.m_strName;
							m_SpriteTitle.cachedTransform.localScale = GlobalFunc.SpriteScale(m_SpriteTitle.atlas, m_SpriteTitle.spriteName);
						}
						else
						{
							m_SpriteTitle.gameObject.SetActive(false);

							string strIconRes = titleInfo.m_UIIconName.m_strName;
							// Remembered so ReleaseTransformTitle can release this resource and
							// unregister the callback.
							m_TransformTitleRes = strIconRes;

							if (m_TitileBoundsShow != null)
							{
								// Places the bound corners half the effect width left and right
								// and half the font size up and down around the title node. For
								// example, width 100 at font 24 gives (-50, 12) and (50, -12).
								CommonFunc.SetTransOffset(m_TitileBoundsShow.TransTargetTL, m_TransformTitleContent, new Vector3(-titleInfo.m_TitleEffectWidth, m_FontScale, 0) / 2);
								CommonFunc.SetTransOffset(m_TitileBoundsShow.TransTargetBR, m_TransformTitleContent, new Vector3(titleInfo.m_TitleEffectWidth, -m_FontScale, 0) / 2);
							}

							PrideLor.Client.Loader.EffectLoader.LoadEffectAsync(strIconRes, OnLoadTransformTitle);
						}
					}
				}
			}
			else if (m_TransformTitle != null)
			{
				if (m_TransformTitle.activeSelf)
				{
					m_TransformTitle.SetActive(true);
				}
			}
			else if (m_TransformTitleID != 0 && String.IsNullOrEmpty(m_TransformTitleRes))
			{
				// Same title ID with no effect resource means it was an atlas title, so the sprite
				// is switched back on after InitData hid it.
				UIUtils.SetActive<UISprite>(m_SpriteTitle, true);
			}
		}
	}

    void OnLoadTransformTitle(string assetName)
	{
		// Callback from the async load. If the source is not available, no instance is made, and
		// the rescale below then does nothing.
		GameObject effect = PrideLor.Client.Loader.EffectLoader.GetEffectSource(assetName);
		if (effect != null)
		{
			m_TransformTitle = GameObject.Instantiate(effect) as GameObject;
			m_TransformTitle.transform.parent = m_TransformTitleContent;
			m_TransformTitle.transform.localScale = effect.transform.localScale;
			m_TransformTitle.transform.localRotation = effect.transform.localRotation;
			m_TransformTitle.transform.localPosition = Vector3.zero;
			// Moves the whole instance onto the UI layer so the UI camera renders it.
			PrideLor.Client.Common.CommonFunc.SetLayer(m_TransformTitle, PrideLor.Client.Common.GameLayer.UI, true, PrideLor.Client.Common.GameLayer.NONE);

			if (m_TitileBoundsShow != null)
			{
				// Lets the bounds component track the new instance.
				m_TitileBoundsShow.Target = m_TransformTitle;
			}
		}
		ResetTransformTitleScale();
	}

	void ResetTransformTitleScale()
	{
		if (m_TransformTitle != null)
		{
			// Font 24 is the reference size. For example, font 18 gives 0.75, which is applied to
			// the transform and to each particle's start size and speed.
			float scale = 1.0f*m_FontScale/24;
			m_TransformTitle.transform.localScale *= scale;
			ParticleSystem[] particles = m_TransformTitle.GetComponentsInChildren<ParticleSystem>(true);
			if (particles != null && particles.Length > 0)
			{
				for (int i = 0; i < particles.Length; i++)
				{
					particles[i].startSize *= scale;
					particles[i].startSpeed*=scale;
				}
			}
		}
	}

    /// <summary>
    /// Destroys the current instance, unregisters the pending load callback for its resource and
    /// clears the cached references.
    /// </summary>
    private void ReleaseTransformTitle()
    {
        if (m_TransformTitle != null)
        {
            Destroy(m_TransformTitle);
        }

        // Skipped for atlas titles, which never set a resource name.
        if(!String.IsNullOrEmpty(m_TransformTitleRes))
			PrideLor.Client.Loader.EffectLoader.ReleaseEffect(m_TransformTitleRes, OnLoadTransformTitle);

        m_TransformTitle = null;
        m_TransformTitleRes = null;
		if (m_TitileBoundsShow != null)
		{
			m_TitileBoundsShow.Target = null;
		}
    }
    #endregion
}
