/*
 * One prize picture cell in a cached grid. OnCellShow receives a LanternPictureInfo, releases the
 * texture held before and loads the new one asynchronously through IconLoader. A loading indicator
 * shows until LoadIconFinish applies the loaded texture or the default. m_strPictureName records
 * the held texture, so the same name is not reloaded and OnDisable can release it and restore the
 * default image.
 */
using PrideLor.Client.Logic;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

/// <summary>
/// 功能说明：
/// 摩法星愿抽奖界面 奖品图片 每一页
/// </summary>
public class LanternPictureItem : MonoBehaviour
{
    [SerializeField]
    private UITexture m_Sprite;

    [SerializeField]
    private GameObject m_LoadingTexture;

    [SerializeField]
    private Texture2D m_texDefault;

    string m_strPictureName = string.Empty;

    #region Utility

    private void SetDefaultTexture()
    {
        m_Sprite.mainTexture = m_texDefault;
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// Async load callback: a missing texture shows the default and logs an error, and the loading
    /// indicator is hidden either way.
    /// </summary>
    private void LoadIconFinish(string strKey)
    {
        Texture texture = IconLoader.GetTexture(strKey);
        if(null != texture)
        {
            m_Sprite.mainTexture = texture;
        }
        else
        {
            SetDefaultTexture();
            Debug.LogError("LanternPictureItem SetLanternPicture , There is no texture : " + strKey);
        }

        EnableLoadingTexture(false);
    }

    private void SetLanternPicture(LanternPictureInfo picInfo)
    {
        if (picInfo != null)
        {
            m_strPictureName = picInfo.m_PictureSpriteName;
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(m_strPictureName, LoadIconFinish);
        }
        else
        {
            Debug.Log("Set Lantern Picture Error: picInfo is null");
        }
    }

    #endregion

    #region UI Inherit Methods

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(this.gameObject);

        //引用后会被缓存，旋转角度会被继承
        this.gameObject.transform.localRotation = Quaternion.identity;
    }

    private void OnCellShow(object refreshData)
    {
        LanternPictureInfo picInfo = (LanternPictureInfo)refreshData;

        // Data with the same picture name is skipped, so showing the cell again does not reload
        // it. The old name is released with the same callback it was loaded with.
        if(picInfo != null && !m_strPictureName.Equals(picInfo.m_PictureSpriteName))
        {
            if (!string.IsNullOrEmpty(m_strPictureName))
            {
                IconLoader.ReleaseTexture(m_strPictureName, LoadIconFinish);
            }

            SetLanternPicture(picInfo);
        }
    }
    
    /// <summary>
    /// Releasing on disable and clearing the name makes the next OnCellShow load again, even for
    /// the same picture.
    /// </summary>
    private void OnDisable()
    {
        if (!string.IsNullOrEmpty(m_strPictureName))
        {
            IconLoader.ReleaseTexture(m_strPictureName, LoadIconFinish);
            m_strPictureName = string.Empty;

            SetDefaultTexture();
        }
    }
    #endregion
}
