/*
 * Shows an icon texture that IconLoader loads asynchronously by key, with a default texture and a
 * loading indicator meanwhile. LoadIcon always releases the previous key first, so each instance
 * holds at most one requested key. LoadIconFinish sets the loaded texture and hides the indicator.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.Player;
using System;
using UnityEngine;

[Serializable]
public class UIIcon 
{
    /// <summary>
    /// 头像
    /// </summary>
    [SerializeField]
    private UITexture m_Icon;

    /// <summary>
    /// 默认icon
    /// </summary>
    [SerializeField]
    private Texture2D m_DefaultTex;

    /// <summary>
    ///  加载icon显示
    /// </summary>
    [SerializeField]
    private GameObject m_LoadingTexture;

    /// <summary>
    /// 当前加载的icon名称
    /// </summary>
    private string mItemInfo;

    public bool IsShow
    {
        set
        {
            UIUtils.SetActive(m_Icon, value);
        }
    }

    public void LoadIcon(string itemInfo)
    {
        // Restores the default texture and hands the previous key and this callback back to
        // IconLoader before a new request.
        RelaseIcon();
        mItemInfo = itemInfo;
        // A null or empty key leaves the default texture showing and hides the indicator.
        if (!string.IsNullOrEmpty(mItemInfo))
        {
            UIUtils.SetActive(m_LoadingTexture, true);
            IconLoader.LoadTextureAsync(mItemInfo, LoadIconFinish);
        }
        else
        {
            UIUtils.SetActive(m_LoadingTexture, false);
        }
    }

    public void RelaseIcon()
    {
        UIUtils.SetTextureMainTexture(m_Icon, m_DefaultTex);
        if (!string.IsNullOrEmpty(mItemInfo))
        {
            IconLoader.ReleaseTexture(mItemInfo, LoadIconFinish);
        }
        // With the key cleared, a second release only resets the texture.
        mItemInfo = null;
    }

    /// <summary>
    /// icon加载完毕之后的回调
    /// </summary>
    /// <param name="strKey"></param>
    private void LoadIconFinish(string strKey)
    {
        Texture tex = IconLoader.GetTexture(strKey);
        UIUtils.SetTextureMainTexture(m_Icon, tex);
        UIUtils.SetActive(m_LoadingTexture, false);
    }
}
