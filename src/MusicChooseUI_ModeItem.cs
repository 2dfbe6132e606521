/*
 * Represents one entry of the mode list. It holds the mode id and name taken from its CModelInfo.
 * Its icon loads through IconLoader only when the window broadcasts
 * "UI_MusicChoose_LoadModeAtlas". True starts an async load with a loading indicator, and false
 * hides the icon. The listener is added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Model;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Loader;


public class MusicChooseUI_ModeItem : MonoBehaviour
{
    public SongMode Mode
    {
        get { return m_SongMode; }
    }

    public string ModeName
    {
        get { return m_ModeName; }
    }

    [SerializeField]
    private UITexture m_ModeIcon;

    [SerializeField]
    private GameObject m_LoadingTexture;

    [SerializeField]
    private Texture2D m_DefaultTex;

    private SongMode m_SongMode;
    private string m_ModeName = string.Empty;
    /// <summary>
    /// Holds the name the item had before its most recent InitMode call.
    /// </summary>
    private string m_strLastModeName = string.Empty;

    private CModelInfo m_ModeInfo = null;

    void Awake()
    {
        Messenger<bool>.AddListener("UI_MusicChoose_LoadModeAtlas", LoadModeAtlas);
    }

    void OnDestroy()
    {
        Messenger<bool>.RemoveListener("UI_MusicChoose_LoadModeAtlas", LoadModeAtlas);
    }

    // 显示等载（自动下载资源包失败时显示黑色）
    public void ShowDefaultMode()
    {
        // If no default texture is assigned, the icon is left as it is.
        if (m_DefaultTex != null)
        {
            m_ModeIcon.gameObject.SetActive(true);
            m_ModeIcon.mainTexture = m_DefaultTex;
        }
    }

    /// <summary>
    /// Only stores the data. The icon is loaded later, when the load broadcast arrives.
    /// </summary>
    public void InitMode(CModelInfo modeInfo)
    {
        m_strLastModeName = m_ModeName;

        m_SongMode = (SongMode)modeInfo.m_nModelID;
        m_ModeName = modeInfo.m_strModelName;

        m_ModeInfo = modeInfo;
    }

    void LoadModeAtlas(bool isLoad)
    {
        if (string.IsNullOrEmpty(m_strLastModeName))
        {
            IconLoader.ReleaseTexture(m_strLastModeName, LoadIconFinish);
        }

        if (isLoad == true)
        {
            SetSpriteIcon();
        }
        else
        {
            m_ModeIcon.gameObject.SetActive(false);
        }
    }

    void EnableLoadingTexture(bool isEnable)
    {
        if (m_LoadingTexture != null)
        {
            m_LoadingTexture.SetActive(isEnable);
        }
    }

    /// <summary>
    /// The key argument is not used. The texture is looked up by the current model's icon key, a
    /// missing texture hides the icon, and the loading indicator is turned off in every case.
    /// </summary>
    void LoadIconFinish(string strKey)
    {
        if (m_ModeInfo != null)
        {
            if (m_ModeIcon != null)
            {
                Texture texture = IconLoader.GetTexture(m_ModeInfo.m_strChooseMusicIcon);
                if (texture != null)
                {
                    m_ModeIcon.gameObject.SetActive(true);
                    m_ModeIcon.mainTexture = texture;
                }
                else
                {
                    m_ModeIcon.gameObject.SetActive(false);
                }
            }
            else
            {
                Debug.LogError("MusicChooseUI_ModeItem loadIcon failed. ModeIcon can not be null." + m_ModeInfo.m_strChooseMusicIcon);
            }
        }
        else
        {
            Debug.LogError("MusicChooseUI_ModeItem loadIcon callback execute failed. ModelInfo can not be null.");
        }
        EnableLoadingTexture(false);
    }

    void SetSpriteIcon()
    {
        if (m_ModeInfo != null)
        {
            EnableLoadingTexture(true);

            IconLoader.LoadTextureAsync(m_ModeInfo.m_strChooseMusicIcon, LoadIconFinish);
        }
        else
        {
            Debug.LogError("MusicChooseUI_ModeItem  modeInfo is no null!");
        }
    }
}
