/*
 * One entry in a draggable guide list: Init picks an icon name from the guide info and loads it,
 * and a click passes the info to the guide controller. The icon shows a default texture and a
 * loading sign until the async load finishes. The UI_AllGameSetting_UnloadAtlas message releases
 * the loaded icon.
 */
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;
using UnityEngine;

public class ViewGuideItem : DragpanelItem
{
    [SerializeField]
    private UIDragPanelContents m_PanelContent;
    [SerializeField]
    private UITexture m_SpriteMode;
    [SerializeField]
    private GameObject m_LoadingTexture;
    [SerializeField]
    private Texture2D m_DefaultTexture;
    [SerializeField]
    private Transform m_NewGuideDock;
    [SerializeField]
    private DragablePanelItemShow m_ItemShow;

    private UIViewGuide_Ctrl m_ViewGuideCtrl;    
    private ViewGuideInfo m_ViewGuideInfo;
    /// <summary>
    /// Name of the icon texture requested from IconLoader; null after UnloadModeAtlas.
    /// </summary>
    private string m_StrTexName;

    public override UIDragPanelContents DragPanelContents
    {
        get
        {
            return this.m_PanelContent;
        }
    }

    void OnClick()
    {
        if (null != this.m_ViewGuideCtrl)
        {
            this.m_ViewGuideCtrl.ViewGuide(this.m_ViewGuideInfo);
        }
        return;
    }

    public void Init(ViewGuideInfo info)
    {
        m_SpriteMode.gameObject.SetActive(false);
        this.m_ViewGuideInfo = info;
        // For Mode, m_Data holds a song mode as a byte and the icon comes from that mode's model
        // entry; the other three types carry the icon name as a string. Any other type, or a mode
        // with no model, leaves the previous name in place.
        switch (info.m_GuideType)
        {
            case ViewGuideType.Mode:
                SongMode curModeInfo = (SongMode)((byte)info.m_Data);
                PrideLor.Client.Data.Model.CModelInfo newModelInfo = ModelDataMgr.GetModelByID((byte)curModeInfo);
                if (newModelInfo != null)
                {
                    this.m_StrTexName = newModelInfo.m_strChooseMusicIcon;
                }
                break;
            case ViewGuideType.Lantern:
            case ViewGuideType.StarShow:
            case ViewGuideType.LWStar:
                this.m_StrTexName = (string)info.m_Data;
                break;
        }
        SetSpriteIcon();
        m_SpriteMode.gameObject.SetActive(true);
        return;
    }

    public void DragablePanelItemShow(Transform dockTL, Transform dockBR)
    {
        if (null != this.m_ItemShow)
        {
            this.m_ItemShow.InitItem(dockTL, dockBR);
        }
        // The base class's init flag is set here, so ViewItemList gives the dock corners to each
        // item only once.
        this.m_HasInit = true;
    }

    public void SetViewGuideCtrl(UIViewGuide_Ctrl viewGuideCtrl)
    {
        this.m_ViewGuideCtrl = viewGuideCtrl;
    }    

    void Start()
    {
        PrideLor.Client.Common.Messengers.Messenger.AddListener("UI_AllGameSetting_UnloadAtlas", UnloadModeAtlas);
    }

    void OnDestroy()
    {
        PrideLor.Client.Common.Messengers.Messenger.RemoveListener("UI_AllGameSetting_UnloadAtlas", UnloadModeAtlas);
    }

    void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    void LoadIconFinish(string strKey)
    {
        Texture tempTex = IconLoader.GetTexture(strKey);
        if (null != tempTex)
        {
            SetTexture(tempTex);
        }
        else
        {
            // A missing texture falls back to the default and logs the key.
            SetTexture(m_DefaultTexture);
            Debug.LogError("ViewGuideItem SetSpriteIcon, Atlas is no exist : " + strKey);
        }
        EnableLoadingTexture(false);
    }

    void SetTexture(Texture tex)
    {
        m_SpriteMode.mainTexture = tex;
        m_SpriteMode.cachedTransform.localScale = CommonFunc.GetTextureScale(tex);
    }

    void SetSpriteIcon()
    {
        // The default texture goes in first and the loading sign is hidden, so an empty name
        // leaves the default shown; otherwise the sign stays until LoadIconFinish.
        SetTexture(m_DefaultTexture);
        EnableLoadingTexture(false);
        if (!string.IsNullOrEmpty(this.m_StrTexName))
        {
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(this.m_StrTexName, LoadIconFinish);
        }
    }

    void UnloadModeAtlas()
    {
        if (!string.IsNullOrEmpty(this.m_StrTexName))
        {
            SetTexture(m_DefaultTexture);
            // The name is cleared after release, so a later Init must supply it again before the
            // icon reloads.
            IconLoader.ReleaseTexture(this.m_StrTexName, LoadIconFinish);
            this.m_StrTexName = null;
        }        
    }
}
