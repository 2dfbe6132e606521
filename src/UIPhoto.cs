/*
 * Serializable helper that shows a role's photo in a UITexture. LoadPhoto first shows the default
 * texture for the role's sex along with a loading indicator. It then downloads the photo, passing
 * the MD5 of any local file, and loads the small local photo into the icon. ReleasePhoto frees
 * that texture for the last role loaded. m_RoleID links the two methods, and 0 means nothing needs
 * releasing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Loader;
using UnityEngine;

[Serializable]
public class UIPhoto
{
    [SerializeField]
    private DefaultTex[] m_DefaultTexArr;
    [SerializeField]
    private UITexture m_TexIcon;
    [SerializeField]
    private GameObject m_GoLoading;

    private uint m_RoleID = 0;
    private Sex_Type m_SexType;
    private PhotoType m_PhotoType;

    public IEnumerator LoadPhoto(uint roleID, Sex_Type sexType, PhotoType photoType)
    {
        m_RoleID = roleID;
        m_SexType = sexType;
        m_PhotoType = photoType;

        // The default for the role's sex stays visible if the download or the local load yields
        // nothing.
        SetDefault();
        SetLoading(true);

        if (m_TexIcon != null)
        {
            PhotoLoader tempPhotoLoader = new PhotoLoader();
            string tempPhotoName = roleID + "_" + (byte)photoType;
            // The local file name is the role ID, an underscore, the photo type as a number and
            // ".lwp": role 42 with type 1 gives 42_1.lwp under the image directory. Its MD5 is
            // passed to DownloadPhoto.
            string tempMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir + tempPhotoName + ".lwp");
            IEnumerator itor = tempPhotoLoader.DownloadPhoto(roleID, photoType, tempMd5, ServerSetting.DownloadIP, ServerSetting.DownloadPort, ThirdData.m_ServerId);
            while (itor.MoveNext())
            {
                yield return null;
            }

            // The small photo is loaded only if it exists locally after the download attempt.
            if (PhotoLoader.JudgeHasTextureLocal(roleID, PhotoType.Small))
            {
                itor = PhotoLoader.LoadTextureLocal(roleID, PhotoType.Small);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                PhotoInfo tempInfo = PhotoLoader.GetLocalTexture(roleID, PhotoType.Small);
                if (tempInfo != null)
                {
                    m_TexIcon.gameObject.SetActive(true);
                    m_TexIcon.mainTexture = tempInfo.m_Texture;
                }
            }
        }

        SetLoading(false);
    }

    public void ReleasePhoto()
    {
        if (m_RoleID != 0)
        {
            PhotoLoader.ReleaseLocalTexture(m_RoleID, PhotoType.Small);
        }
        m_RoleID = 0;
    }

    private void SetLoading(bool isLoading)
    {
        if (m_GoLoading != null)
        {
            m_GoLoading.SetActive(isLoading);
        }
    }

    private void SetDefault()
    {
        if (m_TexIcon != null)
        {
            Texture2D tempTex = GetDefaultTex(m_SexType);
            if (tempTex != null)
            {
                m_TexIcon.mainTexture = tempTex;
                m_TexIcon.gameObject.SetActive(true);
            }
            else
            {
                // With no default for this sex, the icon stays hidden until a photo is set.
                m_TexIcon.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Linear search that skips null entries and returns the first entry whose sex matches, or null
    /// when none does.
    /// </summary>
    private Texture2D GetDefaultTex(Sex_Type sexType)
    {
        if (m_DefaultTexArr != null)
        {
            DefaultTex tempDef = null;
            for (int i = 0; i < m_DefaultTexArr.Length; i++)
            {
                tempDef = m_DefaultTexArr[i];
                if (tempDef != null && tempDef.m_SexType == sexType)
                {
                    return tempDef.m_DefaultTex;
                }
            }
        }
        return null;
    }

    [Serializable]
    private class DefaultTex
    {
        public Sex_Type m_SexType;
        public Texture2D m_DefaultTex;
    }
}
