/*
 * Opens a large-photo view for a role id passed in the window data. On show it resets progress and
 * text and starts LoadImage, which shows the locally cached small photo, downloads the big one and
 * then shows that. Update reads the download's progress and error each frame to drive the progress
 * bar and tip text. Hiding the window releases the big texture and the photo component.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Third;

public class PhotoScanUI_Ctrl : UIWnd
{
    //预览图大图加载显示的进度条
    [SerializeField]
    private UISprite m_BigProgressSprite;
    //提示文本
    [SerializeField]
    private UILabel m_TipLabel;
    //用户头像组件
    [SerializeField]
    private Glob_UIPhoto m_Photo;

    //当前照片用户id
    private uint m_RoleId;
    //当前下载的照片大图资源
    private PhotoLoader m_DownloadingInfo;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_photoscan; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            // Unboxing cast: ExData must hold a uint or this throws; without data the previous id
            // is kept.
            m_RoleId = (uint)wndData.ExData;
        }

        m_BigProgressSprite.fillAmount = 0;
        m_DownloadingInfo = null;
        m_TipLabel.text = string.Empty;

        StartCoroutine(LoadImage(m_RoleId));

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // 释放头像资源
        if (m_RoleId != 0)
        {
            // Role id 0 is treated as no photo, so nothing is released.
            PhotoLoader.ReleaseLocalTexture(m_RoleId, PhotoType.Big);
        }
        if (m_Photo != null)
        {
            m_Photo.ReleasePhoto();
        }

        base.OnHideWnd();
    }

    /// <summary>
    /// 主线程循环执行
    /// </summary>
    void Update()
    {
        if (m_DownloadingInfo != null)
        {
            // Progress runs from 0 to 100, so 45 fills the bar to 0.45. At 100 the bar resets and
            // tracking stops.
            m_BigProgressSprite.fillAmount = m_DownloadingInfo.m_Progress / 100.0f;
            if (m_DownloadingInfo.m_Progress >= 100)
            {
                m_BigProgressSprite.fillAmount = 0;
                m_DownloadingInfo = null;
            }
        }
        // Checked only while a download is still tracked, so an error reported in the same frame
        // that progress reached 100 is not shown.
        if (m_DownloadingInfo != null && !string.IsNullOrEmpty(m_DownloadingInfo.ErrorMsgDownload))
        {
            m_TipLabel.text = SystemTips.GetTipsContent(m_DownloadingInfo.ErrorMsgDownload);
            m_BigProgressSprite.fillAmount = 0;
            m_DownloadingInfo = null;
        }
    }

    /// <summary>
    /// 下载大头像
    /// </summary>
    /// <param name="m_RoleId"></param>
    /// <returns></returns>
    private System.Collections.IEnumerator LoadImage(uint m_RoleId)
    {
        // Inner iterators are stepped by hand: each MoveNext costs one frame, and the values they
        // yield are discarded rather than passed to Unity.
        System.Collections.IEnumerator itor = null;

        PhotoInfo smallInfo = PhotoLoader.GetLocalTexture(m_RoleId, PhotoType.Small);
        // The big photo is fetched only when a small one is already cached locally; otherwise the
        // photo is cleared and its loading state turned off.
        if (smallInfo != null)
        {
            if (m_Photo != null)
            {
                itor = m_Photo.LoadPhoto(m_RoleId, Sex_Type.None, PhotoType.Small);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            // 下载大头像
            PhotoLoader downloadingInfo = new PhotoLoader();
            // Publishing the loader before DownloadPhoto starts lets Update show its progress
            // while the loop below runs.
            m_DownloadingInfo = downloadingInfo;
            // The MD5 string for the local big-photo path, built from the role id and photo type,
            // is sent along with the download address, port and server id.
            string strMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir + m_RoleId + "_" + (byte)PhotoType.Big + ".lwp");

            itor = downloadingInfo.DownloadPhoto(m_RoleId, PhotoType.Big, strMd5, PrideLor.Client.Data.Setting.ServerSetting.DownloadIP,
                PrideLor.Client.Data.Setting.ServerSetting.DownloadPort, ThirdData.m_ServerId);
            while (itor.MoveNext())
            {
                yield return null;
            }

            if (m_Photo != null)
            {
                itor = m_Photo.LoadPhoto(m_RoleId, Sex_Type.None, PhotoType.Big);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        else
        {
            if (m_Photo != null)
            {
                m_Photo.ReleasePhoto();
                m_Photo.SetLoading(false);
            }
        }
    }

    private void OnCloseClickEvent()
    {
         UIMgr.CloseUI(this);
    }
}
