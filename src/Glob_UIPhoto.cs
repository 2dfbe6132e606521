/*
 * Shows a player's or NPC's portrait with a sex-specific default image, a loading marker and an
 * optional head border. LoadPhoto first releases the previous photo, then shows the default and
 * loading marker. For a player, it registers with GlobUIPhotoManager, waits while IsWaiting is
 * true, loads the head border, then downloads and loads the cached photo or picks a placeholder
 * texture by name. For an NPC, it loads an extra texture by name. The default stays visible only
 * if no texture was applied. LoadPhotoASync keeps one load coroutine at a time, and ReleasePhoto
 * undoes registrations, textures and state.
 */
using System.Collections;
using PrideLor.Client.Loader;
using System;
using UnityEngine;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;

/// <summary>
/// 需要性别图片的用到这个
/// </summary>
public class Glob_UIPhoto : MonoBehaviour
{
    /// <summary>
    /// Inspector pair mapping a sex to its default Texture2D; the first matching entry wins.
    /// </summary>
    [Serializable]
    class DefaultTex
    {
        public Sex_Type m_SexType;
        public Texture2D m_DefaultTex;
    }
    [SerializeField]
    DefaultTex[] m_DefaultTexArr;
    [Serializable]
    class DefaultSprite
    {
        public Sex_Type m_SexType;
        public UISprite m_DefaultSpr;
    }
    [SerializeField]
    DefaultSprite[] m_DefaultSprArr;

    [Serializable]
    class DefaultUITexture
    {
        public Sex_Type m_SexType;
        public UITexture m_DefaultTex;
    }
    [SerializeField]
    DefaultUITexture[] m_DefaultUITexArr;

    [SerializeField]
    UITexture m_TexIcon;

    [SerializeField] 
    UITexture m_TexHeadBorder;

    [SerializeField]
    GameObject m_GoLoading;

    [SerializeField]
    bool m_IsNeedHeadBorder = true;     // 默认需要头像框

    [SerializeField]
    Glob_UglyPhoto      m_UglyIcon = null;

    [SerializeField]
    GameObject m_DefaultHeadBorder   = null;
    /// <summary>
    /// 是否是显示丑图状态
    /// </summary>
    public bool IsShowUglyPhoto { get; set; }

    /// <summary>
    /// 照片管理器，是否正在下载
    /// </summary>
    public bool IsWaiting { get; set; }


    public string UglyPhotoName
    {
        get;
        set;
    }

    uint m_RoleID;
    Sex_Type m_SexType;
    PhotoType m_PhotoType;
    bool m_IsNpc;
    string m_NpcPhotoName;

    /// <summary>
    /// Stays true until a real texture is applied; the final SetDefault call uses it to decide
    /// whether the default remains.
    /// </summary>
    bool m_IsShowDefault = true;

    public ushort m_nHeadBorderID = 0;
    /// <summary>
    /// 头像框
    /// </summary>
    public ushort HeadBorderID 
    { 
        get;
        set;
    }
    /// <summary>
    /// Name of the loaded border texture, kept so ReleasePhoto can release it.
    /// </summary>
    string m_strHeadBoderName;

    public Sex_Type SexType
    {
        get
        {
            return m_SexType;
        }
    }

    /// <summary>
    /// Handle of the running load, so a new load or a release can stop it before it writes the
    /// icon.
    /// </summary>
    Coroutine m_LoadCoroutine;

    public IEnumerator LoadPhoto(uint roleID, Sex_Type sexType, PhotoType photoType)
    {
        {
            // Drains the full overload one step per frame, as a player photo without an NPC name.
            IEnumerator i = LoadPhoto(roleID, sexType, photoType, false, null);
            while (i.MoveNext()) { yield return null; }
        }
    }

    public IEnumerator LoadPhoto(uint roleID, Sex_Type sexType, PhotoType photoType, bool isNpc, string npcPhotoName)
    {
        // Under LoadPhotoASync this runs before StartCoroutine returns, so m_LoadCoroutine still
        // holds the previous handle and the new coroutine does not stop itself.
        ReleasePhoto();

        m_RoleID = roleID;
        m_SexType = sexType;

        if (m_SexType == Sex_Type.None)
        {
            // None is treated as Male so a default image can still be found.
            m_SexType = Sex_Type.Male;
        }

        m_PhotoType = photoType;

        m_IsShowDefault = true;

        m_IsNpc = isNpc;
        m_NpcPhotoName = npcPhotoName;

        SetDefault(true);

        SetLoading(true);

        // The default border shows until LoadHeadBorderFinished gets a real border texture and
        // hides it.
        UIUtils.SetActive(m_DefaultHeadBorder, true);
        IEnumerator itor = null;
        if (!isNpc)
        {
            GlobUIPhotoManager.RegisterPhoto(roleID, this);
            while (IsWaiting)
            {
                yield return null;
            }

            // Load headborder
            if (m_IsNeedHeadBorder)
            {
                // The border is requested after the wait, using whatever HeadBorderID holds then.
                SetHeadBorder();
            }

            if (m_TexIcon != null)
            {
                if (!IsShowUglyPhoto)
                {
                    // photo loader
                    PhotoLoader tempPhotoLoader = new PhotoLoader();
                    // Role 1234 with photo type 2 gives the name "1234_2"; the MD5 of that cached
                    // ".lwp" file is passed to the download along with the server address and
                    // server ID.
                    string tempPhotoName = (roleID + "_") + (byte)photoType;
                    string tempMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir + tempPhotoName + ".lwp");
                    itor = tempPhotoLoader.DownloadPhoto(roleID, photoType, tempMd5, PrideLor.Client.Data.Setting.ServerSetting.DownloadIP, PrideLor.Client.Data.Setting.ServerSetting.DownloadPort, PrideLor.Client.Logic.Third.ThirdData.m_ServerId);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    // The texture is loaded only if it exists locally after the download step;
                    // otherwise the default stays.
                    if (PhotoLoader.JudgeHasTextureLocal(roleID, photoType))
                    {
                        itor = PhotoLoader.LoadTextureLocal(roleID, photoType);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }

                        PhotoInfo tempInfo = PhotoLoader.GetLocalTexture(roleID, photoType);
                        if (tempInfo != null)
                        {
                            if (m_TexIcon != null)
                            {
                                m_TexIcon.gameObject.SetActive(true);
                                m_TexIcon.mainTexture = tempInfo.m_Texture;
                            }

                            m_IsShowDefault = false;
                        }
                    }
                }
                else if (m_UglyIcon != null)
                {
                    // Looks up the placeholder by exact asset name; a missing name leaves the
                    // default showing.
                    Texture2D tempTex = m_UglyIcon.GetUglyIconByName(UglyPhotoName);
                    if (tempTex != null)
                    {
                        if (m_TexIcon != null)
                        {
                            m_TexIcon.gameObject.SetActive(true);
                            m_TexIcon.mainTexture = tempTex;
                        }

                        m_IsShowDefault = false;
                    }
                }
            }
        }
        else
        {
            // An NPC with an empty name keeps the default; a roleID of 0 never reaches here
            // because LoadPhotoASync returns early.
            if (!string.IsNullOrEmpty(npcPhotoName))
            {
                itor = ExtraLoader.LoadExtraTextureSync(npcPhotoName);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                if (m_TexIcon != null)
                {
                    m_TexIcon.gameObject.SetActive(true);
                    m_TexIcon.mainTexture = ExtraLoader.GetExtraTexture(npcPhotoName);
                    m_IsShowDefault = false;
                }
            }
        }

        // Hides the default only if some branch applied a texture.
        SetDefault(m_IsShowDefault);

        SetLoading(false);
    }

    public void LoadPhotoASync(uint roleID, Sex_Type sexType, PhotoType photoType)
    {
        LoadPhotoASync(roleID, sexType, photoType, false, null);
    }

    public void LoadPhotoASync(uint roleID, Sex_Type sexType, PhotoType photoType, bool isNpc, string npcPhotoName)
    {
        // StartCoroutine requires an active, enabled behaviour, so the request is dropped
        // otherwise.
        if (!isActiveAndEnabled)
        {
            return;
        }

        // 0 means no role, the same value ReleasePhoto leaves behind, so a refresh after a release
        // does nothing.
        if (roleID == 0)
        {
            return;
        }

        if (m_LoadCoroutine != null)
        {
            StopCoroutine(m_LoadCoroutine);
        }

        m_LoadCoroutine = StartCoroutine(LoadPhoto(roleID, sexType, photoType, isNpc, npcPhotoName));
    }

    /// <summary>
    /// 刷新同一个图片的方法
    /// </summary>
    public void RefreshPhotoASync()
    {
        // Clears what the last load left in the public state, then reloads with the stored role,
        // sex, type and NPC settings.
        IsShowUglyPhoto = false;
        IsWaiting = false;
        UglyPhotoName = null;
        HeadBorderID = 0;
        LoadPhotoASync(m_RoleID, m_SexType, m_PhotoType, m_IsNpc, m_NpcPhotoName);
    }

    /// <summary>
    /// 设置图片
    /// </summary>
    /// <param name="tex"></param>
    public void SetTex(Texture2D tex)
    {
        // Applies an external texture without changing m_IsShowDefault or the default image.
        if (m_TexIcon != null && tex != null)
        {
            m_TexIcon.gameObject.SetActive(true);
            m_TexIcon.mainTexture = tex;
        }
    }

    /// <summary>
    /// 释放图片
    /// </summary>
    public void ReleasePhoto()
    {
        // Stopping first keeps a running load from assigning textures after they are released.
        if (m_LoadCoroutine != null)
        {
            StopCoroutine(m_LoadCoroutine);
            m_LoadCoroutine = null;
        }

        // Only player photos were registered with the manager; m_IsNpc still describes the
        // previous load here.
        if (!m_IsNpc && m_RoleID != 0)
        {
            GlobUIPhotoManager.UnRegisterPhoto(m_RoleID, this);
        }

        if (m_RoleID != 0)
        {
            PhotoLoader.ReleaseLocalTexture(m_RoleID, m_PhotoType);
        }

        UIUtils.SetActive(m_TexIcon, false);
        if (m_TexIcon != null)
        {
            m_TexIcon.mainTexture = null;
        }

        if (!string.IsNullOrEmpty(m_NpcPhotoName))
        {
            ExtraLoader.ReleaseExtraTexture(m_NpcPhotoName);
        }

        // Release headborder
        UIUtils.SetActive(m_TexHeadBorder, false);
        if (m_TexHeadBorder != null)
        {
            m_TexHeadBorder.mainTexture = null;
        }

        if (!string.IsNullOrEmpty(m_strHeadBoderName))
        {
            // Released with the same callback that was passed when it was loaded.
            IconLoader.ReleaseTexture(m_strHeadBoderName, LoadHeadBorderFinished);
        }
        HeadBorderID = 0;

        // Resetting to 0 marks that nothing is loaded, which the checks above rely on next time.
        m_RoleID = 0;
        m_IsShowDefault = true;
        m_NpcPhotoName = null;
        UglyPhotoName = null;
        m_strHeadBoderName = null;
    }

    /// <summary>
    /// 设置是否显示正在加载
    /// </summary>
    /// <param name="isLoading"></param>
    public void SetLoading(bool isLoading)
    {
        if (m_GoLoading != null)
        {
            m_GoLoading.SetActive(isLoading);
        }
    }

    #region 头像框设置

    /// <summary>
    /// 设置头像框
    /// </summary>
    void SetHeadBorder()
    {
        UIUtils.SetActive(m_TexHeadBorder, false);
        // Hidden first, so with no border ID or no name only the default border remains visible.
        if (m_TexHeadBorder != null && HeadBorderID>0)
        {
            m_strHeadBoderName = HeadBorderMgr.GetHeadBoderSrcNameByID(HeadBorderID);
            if (!string.IsNullOrEmpty(m_strHeadBoderName))
            {
                // Asynchronous; LoadHeadBorderFinished runs when the texture is ready.
                IconLoader.LoadTextureAsync(m_strHeadBoderName, LoadHeadBorderFinished);
            }
        }
    }

    void LoadHeadBorderFinished(string srcName)
    {
        Texture tempTexture = IconLoader.GetTexture(srcName);
        if (tempTexture != null && m_TexHeadBorder!=null)
        {
            m_TexHeadBorder.mainTexture = tempTexture;
            m_TexHeadBorder.gameObject.SetActive(true);
            m_TexHeadBorder.cachedTransform.localScale = CommonFunc.GetTextureScale(tempTexture);
            UIUtils.SetActive(m_DefaultHeadBorder, false);
        }
    }
    #endregion

    /// <summary>
    /// 设置默认头像
    /// </summary>
    /// <param name="isShow"></param>
    void SetDefault(bool isShow)
    {
        // Sprite defaults win, then UITexture defaults, then the icon texture; each array needs
        // more than one entry, so a single-entry array is skipped.
        if (m_DefaultSprArr != null && m_DefaultSprArr.Length > 1)
        {
            UIUtils.SetActive(GetDefaultSpr(m_SexType), isShow);            
        }
        else if (m_DefaultUITexArr != null && m_DefaultUITexArr.Length > 1)
        {
            UIUtils.SetActive(GetDefaultUITexture(m_SexType), isShow);            
        }
        else
        {
            // Only showing changes the icon; hiding leaves whatever real texture it holds.
            if (m_TexIcon != null && isShow)
            {
                m_TexIcon.mainTexture = GetDefaultTex(m_SexType);
                UIUtils.SetActive(m_TexIcon, isShow);
            }
        }
    }

    /// <summary>
    /// Returns the first entry for the sex, or null when there is none, which leaves the icon
    /// without a texture.
    /// </summary>
    Texture2D GetDefaultTex(Sex_Type sexType)
    {
        if (m_DefaultTexArr != null)
        {
            DefaultTex defaultTex = null;
            for (int i = 0; i < m_DefaultTexArr.Length; ++i)
            {
                defaultTex = m_DefaultTexArr[i];
                if (defaultTex != null && defaultTex.m_SexType == sexType)
                {
                    return defaultTex.m_DefaultTex;
                }
            }
        }

        return null;
    }

    UISprite GetDefaultSpr(Sex_Type sexType)
    {
        if (m_DefaultSprArr != null)
        {
            DefaultSprite defaultSpr = null;
            for (int i = 0; i < m_DefaultSprArr.Length; ++i)
            {
                defaultSpr = m_DefaultSprArr[i];
                if (defaultSpr != null && defaultSpr.m_SexType == sexType)
                {
                    return defaultSpr.m_DefaultSpr;
                }
            }
        }

        return null;
    }

    UITexture GetDefaultUITexture(Sex_Type sexType)
    {
        if (m_DefaultUITexArr != null)
        {
            DefaultUITexture defaultTex = null;
            for (int i = 0; i < m_DefaultUITexArr.Length; ++i)
            {
                defaultTex = m_DefaultUITexArr[i];
                if (defaultTex != null && defaultTex.m_SexType == sexType)
                {
                    return defaultTex.m_DefaultTex;
                }
            }
        }

        return null;
    }
}
