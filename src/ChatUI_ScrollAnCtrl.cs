/*
 * Shows queued admin chat messages as a scrolling marquee, one at a time. Each frame Update checks
 * whether the player is on stage or has one of the listed full-screen UIs open; if so and nothing
 * is playing, it takes the first admin chat from ChatData and displays it. Display swaps the skin
 * prefab, resizes the skin sprite and starts a widening scale tween, then fills the label and
 * tweens it leftward across the panel's clip width. The tween's finish callback clears
 * m_Displaying, which lets the next message through. Awake must run first because it caches the
 * label transform and start position that every scroll resets to.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Chat;

public class ChatUI_ScrollAnCtrl : MonoBehaviour {
    #region // Fields

    /// <summary>
    /// Binds one skin value to a prefab instance created on first use, a sprite name and label
    /// effect settings. Activating applies those settings to the shared sprite and label, while
    /// deactivating only hides the instance and leaves the sprite and label as they were.
    /// </summary>
    [System.Serializable]
    public class HorseRacePrefab
    {
        public HorseRaceSkin m_RaceSkin;
        [SerializeField]
        private CreatePrefab m_Prefab;
        [SerializeField]
        private string m_SpriteSkinName;
        private GameObject m_Instance;
        [SerializeField]
        private Color m_LabelColor = Color.white;
        [SerializeField]
        private UILabel.Effect m_Effect = UILabel.Effect.Outline;
        [SerializeField]
        private Vector2 m_EffectDistance = Vector2.zero;


        public void SetActive(bool isActive, UISprite sprite, UILabel contentLabl)
        {
            // If m_Prefab is unset, m_Instance stays null and creation is retried on every
            // activation.
            if (isActive && m_Instance == null)
            {
                CreateInstance();
            }

            UIUtils.SetActive(m_Instance, isActive);
            if (isActive)
            {
                if (sprite != null)
                {
                    sprite.spriteName = m_SpriteSkinName;
                }
                if (contentLabl != null)
                {
                    contentLabl.effectColor = m_LabelColor;
                    contentLabl.effectStyle = m_Effect;
                    contentLabl.effectDistance = m_EffectDistance;
                }
            }
        }

        private void CreateInstance()
        {
            if (m_Prefab != null)
            {
                Transform instance = m_Prefab.CreateItemPrefab<Transform>();
                // Created hidden so that the SetActive call that follows is what shows it.
                instance.gameObject.SetActive(false);
                m_Instance = instance.gameObject;
            }
        }
    }

    [SerializeField]
    private Camera m_MainCamera;
    [SerializeField]
    private float m_Speed = 30f;
    [SerializeField]
    private UILabel m_ContentLabel;
    [SerializeField]
    private TweenPosition m_TweenPosition;
    [SerializeField]
    private UIPanel m_Panel;
    [SerializeField]
    private UISprite m_SpriteSkin;
    [SerializeField]
    private GameObject m_DefaultBGObj;
    [SerializeField]
    private Animation m_DefaultBGAnimation;
    [SerializeField]
    private float m_ScaleTweenTime = 2f;
    [SerializeField]
    private Vector3 m_MinScale = new Vector3(136f, 76f, 1f);
    [SerializeField]
    private Vector3 m_MaxScale = new Vector3(536f, 76f, 1f);

    [SerializeField]
    private HorseRacePrefab[] m_HorseRacePrefabs;

        /// <summary>
        /// Filled in Start from m_HorseRacePrefabs; a later entry with the same skin replaces an
        /// earlier one.
        /// </summary>
        private Dictionary<HorseRaceSkin, HorseRacePrefab> m_RacePrefabDict = new Dictionary<HorseRaceSkin, HorseRacePrefab>();

    private static ChatUI_ScrollAnCtrl m_Instance;
    public static ChatUI_ScrollAnCtrl Instance
    {
        get { return m_Instance; }
    }

    private Vector3 m_orgLabelPos = Vector3.zero;
    private Transform m_LabelTran;
    /// <summary>
    /// True from a Default display until its tween finishes; while true, Update takes no new
    /// message. SetSkin resets it to false.
    /// </summary>
    private bool m_Displaying = false;
    private GameObject m_CurBackground = null;
    private ChatInfo m_NewChatInfo = null;
    /// <summary>
    /// Last prefab that was activated, hidden when the next skin is set. It is not replaced when
    /// the new skin has no entry.
    /// </summary>
    private HorseRacePrefab m_PrevHorseRacePrefab = null;

    #endregion // Fields

    private PlayerBase mainPlayer;
    /// <summary>
    /// Fetched lazily and looked up again on each access while CommonLogicData.MainPlayer is still
    /// null.
    /// </summary>
    private PlayerBase MainPlayer
    {
        get
        {
            if (mainPlayer == null)
            {
                mainPlayer = CommonLogicData.MainPlayer;
            }
            return mainPlayer;
        }
    }

    #region // Unity function
    void Awake()
    {
        m_Instance = this;
        GlobalFunc.SetFont(this.gameObject);
        m_LabelTran = m_ContentLabel.cachedTransform;
        m_orgLabelPos = m_LabelTran.localPosition;
        
        m_TweenPosition.enabled = false;    //解决该变量刚开始使用时会被置为true的情况
        // Survives scene loads, so the static Instance keeps pointing at this object.
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        m_Instance = null;
    }

	// Use this for initialization
	void Start () {
        // Both stay hidden until the first message is displayed.
        m_DefaultBGObj.SetActive(false);
        m_ContentLabel.gameObject.SetActive(false);

        CreateDict();
	}

    /// <summary>
    /// Toggles the camera's whole GameObject, whereas Update only toggles the camera component, so
    /// hiding it here hides the marquee whatever Update decides.
    /// </summary>
    public void ShowScorllAn(bool isActive)
    {
        m_MainCamera.gameObject.SetActive(isActive);
    }

    void Update()
    {
        // Messages are only taken from the queue while the marquee can be seen. Outside those
        // screens the camera stops rendering, but nothing here stops a tween that is already
        // running.
        if (JudgeInFullScreenUI())
        {
            m_MainCamera.enabled = true;

            if (!m_Displaying)
            {
                m_NewChatInfo = ChatData.GetAdminChatFirst();
                if (m_NewChatInfo != null)
                {
                    // Removes index 0, the same message GetAdminChatFirst just returned, so each
                    // message is shown once.
                    ChatData.RemoveAdminChat(0);
                    DisplayScrollAn(m_NewChatInfo);
                }
            }
        }
        else
        {
            m_MainCamera.enabled = false;
        }
    }
    #endregion // Unity function

    private void CreateDict()
    {
        HorseRacePrefab data = null;
        for (int i = 0, max = m_HorseRacePrefabs.Length; i < max; ++i)
        {
            data = m_HorseRacePrefabs[i];
            if (data != null)
            {
                m_RacePrefabDict[data.m_RaceSkin] = data;
            }
        }
    }

    private void DisplayScrollAn(ChatInfo info)
    {
        // Only the Default case sets text, starts a tween and sets m_Displaying. For any other
        // type SetSkin has already cleared the flag, so Update takes the next message on the next
        // frame.
        ScrollAnType curType = (ScrollAnType)info.ExtraType;
        SetSkin(info.m_SkinType);
        RebuildSkinPos();

        switch (curType)
        {
            case ScrollAnType.Default:
                {
                    //平台正常聊天消息
                    var txt = info.SendRoleName + SystemTips.GetTipsContent("All_Colon") + info.Txt.Replace("\n", string.Empty);
                    // Because of the concatenation, the fallback only applies when the name, the
                    // colon tip and the text are all empty.
                    if (string.IsNullOrEmpty(txt))
                    {
                        txt = SystemTips.GetTipsContent("All_SysAnNoContent");
                    }
                    m_ContentLabel.gameObject.SetActive(true);
                    
                    m_ContentLabel.color = CommonFunc.GetColor((eChatTextColor)info.TxtColor);
                    m_ContentLabel.text = txt;
                    ReCalculate(txt);
                    m_Displaying = true;
                    m_CurBackground = GetCurrentBG(curType);
                }
                break;
        }
        // The label is shown for every type, including types the switch ignores.
        m_ContentLabel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Padding values are fractions of the sprite's outer size and are turned into units by
    /// multiplying. For example, with outer 100x40, left and right padding 0.1, and top and bottom
    /// padding 0.05, finalSkinScale is (20,4,0). The scale then starts at m_MinScale minus that,
    /// (116,72,1), and tweens to (516,72,1), while the position is offset to (10,0). The z padding
    /// is zero, so z stays at 1.
    /// </summary>
    private void RebuildSkinPos()
    {
        if (null == m_SpriteSkin)
        {
            return;
        }
        UIAtlas.Sprite sp = m_SpriteSkin.GetAtlasSprite();
        if (sp == null)
        {
            return;
        }

        Vector3 atlasSize = new Vector3(sp.outer.width, sp.outer.height);
        Vector3 tempSc = new Vector3(sp.paddingLeft + sp.paddingRight, sp.paddingBottom + sp.paddingTop);
        Vector3 finalSkinScale = Vector3.Scale(tempSc, atlasSize);
        m_SpriteSkin.cachedTransform.localScale = m_MinScale - finalSkinScale;
        var offset = new Vector3(sp.paddingLeft, (sp.paddingBottom - sp.paddingTop) / 2);
        m_SpriteSkin.cachedTransform.localPosition = Vector3.Scale(offset, atlasSize);
        TweenScale.Begin(m_SpriteSkin.gameObject, m_ScaleTweenTime, m_MaxScale - finalSkinScale);
    }

    /// <summary>
    /// If the skin has no entry, the sprite name and label effect keep whatever the previous prefab
    /// set. The default background is shown either way.
    /// </summary>
    private void SetSkin(HorseRaceSkin skin)
    {
        m_Displaying = false;
        if (m_PrevHorseRacePrefab != null)
        {
            m_PrevHorseRacePrefab.SetActive(false, m_SpriteSkin, m_ContentLabel);
        }

        HorseRacePrefab prefab = null;
        if (m_RacePrefabDict.TryGetValue(skin, out prefab) && prefab != null)
        {
            prefab.SetActive(true, m_SpriteSkin, m_ContentLabel);
            m_PrevHorseRacePrefab = prefab;
        }
        if (m_DefaultBGObj != null)
        {
            m_DefaultBGObj.SetActive(true);
        }
    }

    /// <summary>
    /// On stage this returns true whatever UI is open. Otherwise it returns true only if one of the
    /// five listed UIs is showing, and it returns false while there is no main player.
    /// </summary>
    private bool JudgeInFullScreenUI()
    {
        if (MainPlayer != null)
        {
            if (MainPlayer.CurrentStyle != PlayerStyleType.Stage)
            {
                return UIMgr.IsUIShowing(UIFlag.ui_lobby) || UIMgr.IsUIShowing(UIFlag.ui_room) || UIMgr.IsUIShowing(UIFlag.ui_world)
                    || UIMgr.IsUIShowing(UIFlag.ui_mall) || UIMgr.IsUIShowing(UIFlag.ui_itembag);
            }
            return true;
        }
        return false;
    }

    private void ReCalculate(string txt)
    {
        // Reset first so each message starts from the original spot, even if a previous scroll
        // stopped partway.
        m_LabelTran.localPosition = m_orgLabelPos;

        // Travel distance is the scaled text width plus the panel clip width, so the text fully
        // leaves the view. For example, a printed width of 10 at scale 20 gives 200, and with a
        // clip width of 500 the label moves 700 left, taking 700/30 ≈ 23.3 s at the default speed.
        Vector3 TxtSize = m_ContentLabel.font.CalculatePrintedSize(txt, m_ContentLabel.supportEncoding, m_ContentLabel.symbolStyle);
        float txtLen = TxtSize.x * m_LabelTran.localScale.x;
        Vector3 toPos = m_orgLabelPos - (Vector3.right * (txtLen + m_Panel.clipRange.z));
        float duration = (txtLen + m_Panel.clipRange.z) / m_Speed;

        m_TweenPosition = TweenPosition.Begin(m_ContentLabel.gameObject, duration, toPos);
        m_TweenPosition.from = m_orgLabelPos;
        // The finish callback is looked up by name on this GameObject, so the string must match
        // OnFinishTweenPosEvent.
        m_TweenPosition.eventReceiver = this.gameObject;
        m_TweenPosition.callWhenFinished = "OnFinishTweenPosEvent";
    }

    /// <summary>
    /// Only Default has a background; the other types return null, so the finish handler hides
    /// nothing extra for them.
    /// </summary>
    GameObject GetCurrentBG(ScrollAnType nType)
    {
        switch (nType)
        {
            case ScrollAnType.Default:
                return m_DefaultBGObj;
            case ScrollAnType.Admin:
                return null;
            case ScrollAnType.Player:
                return null;
        }
        return null;
    }

    /// <summary>
    /// Clearing m_Displaying lets Update fetch the next message. The skin prefab stays active until
    /// the next SetSkin.
    /// </summary>
    void OnFinishTweenPosEvent()
    {
        m_Displaying = false;
        if (m_CurBackground != null)
        {
            m_CurBackground.SetActive(false);
        }
        m_ContentLabel.gameObject.SetActive(false);
    }
}
