using System;
using System.Collections;
using System.IO;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Third;

/// <summary>
/// The photo wall's photos through PhotoLoader's photo wall requests. A frame's photo is kept in
/// the image folder as "photowall_pairID_frameID_type.lwp" and cached under that name without the
/// extension; the capture writes its JPEGs to "temp/pairID_type.jpg".
/// </summary>
public static class PhotoWallUI_loaderhelp
{
    private const string PHOTO_PRE = "photowall_";
    private const string TEMP_DIR = "temp/";

    /// <summary>
    /// Nothing to prepare before a wall loads: the game loader points the photo loader at the
    /// image folder at start (ClientResourcesMgr.InitGameLoader).
    /// </summary>
    public static void InitLoaderHelper(INeedPhotoLoaderHelp owner, uint pairID)
    {
    }

    public static string GetPhotoName(INeedPhotoLoaderHelp owner, uint pairID, int frameID, PhotoType photoType)
    {
        return PHOTO_PRE + pairID + "_" + frameID + "_" + (byte)photoType;
    }

    public static string GetPhotoName_temp(INeedPhotoLoaderHelp owner, uint pairID, PhotoType photoType)
    {
        return TEMP_DIR + pairID + "_" + (byte)photoType;
    }

    /// <summary>
    /// Asks the photo wall server for the frame's photo, sending the MD5 of the kept copy; the
    /// server's answer is saved over the kept copy. onFinish gets the result.
    /// </summary>
    public static IEnumerator DownLoadPhoto(INeedPhotoLoaderHelp owner, uint pairID, int frameID, PhotoType photoType, Action<EPhotoWallError> onFinish)
    {
        string photoName = GetPhotoName(owner, pairID, frameID, photoType);
        string url = "http://" + ServerSetting.PhotoWallDownloadIP + ":" + ServerSetting.PhotoWallDownloadPort + "/AndroidServer/servlet/PhotoWallDownLoadServlet";
        WWWForm form = NewForm(pairID, frameID, photoType, XQMD5.GetFileMd5String(CommonValue.ImageDir + photoName + ".lwp"));
        PhotoLoader loader = new PhotoLoader();
        IEnumerator itor = loader.DownloadPhoto_photoWall(url, form, photoName, onFinish);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Uploads the photo's bytes for the frame; onLoader gets the loader at once (its progress is
    /// shown while it runs), onFinish the result.
    /// </summary>
    public static IEnumerator UploadPhoto(INeedPhotoLoaderHelp owner, PhotoInfo photoInfo, uint pairID, int frameID, PhotoType photoType, Action<PhotoLoader> onLoader, Action<EPhotoWallError> onFinish)
    {
        PhotoLoader loader = new PhotoLoader();
        if (onLoader != null)
        {
            onLoader(loader);
        }
        string url = "http://" + ServerSetting.PhotoWallUploadIP + ":" + ServerSetting.PhotoWallUploadPort + "/AndroidServer/servlet/PhotoWallUpLoadServlet";
        WWWForm form = NewForm(pairID, frameID, photoType, XQMD5.GetByteMd5String(photoInfo.m_Bytes));
        form.AddBinaryData("textureBytes", photoInfo.m_Bytes);
        IEnumerator itor = loader.UplaodPhoto_photoWall(url, form, onFinish);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Loads a kept photo into the loader's cache; callback gets it, or null when there is none.
    /// </summary>
    public static IEnumerator LoadPhotoLocal(INeedPhotoLoaderHelp owner, string photoName, Action<PhotoInfo> callback)
    {
        PhotoInfo info = null;
        if (PhotoLoader.DoJudgeHasTextureLocal(photoName + ".lwp"))
        {
            IEnumerator itor = PhotoLoader.DoLoadTextureLocal(photoName);
            while (itor.MoveNext())
            {
                yield return null;
            }
            info = PhotoLoader.DoGetLocalTexture(photoName);
        }
        callback(info);
    }

    /// <summary>
    /// Loads a JPEG the capture wrote (a name from GetPhotoName_temp) into the loader's cache.
    /// </summary>
    public static IEnumerator LoadPhotoLocal_temp(INeedPhotoLoaderHelp owner, string tempName, Action<PhotoInfo> callback)
    {
        IEnumerator itor = PhotoLoader.LoadTextureLocal(tempName, CommonValue.ImageWWWDir + tempName + ".jpg");
        while (itor.MoveNext())
        {
            yield return null;
        }
        callback(PhotoLoader.DoGetLocalTexture(tempName));
    }

    /// <summary>
    /// Gives back one load of the photo and clears the name, so a second release does nothing.
    /// </summary>
    public static void ReleasePhoto(INeedPhotoLoaderHelp owner, ref string photoName)
    {
        if (!string.IsNullOrEmpty(photoName))
        {
            PhotoLoader.DoReleaseLocalTexture(photoName);
            photoName = string.Empty;
        }
    }

    /// <summary>
    /// Keeps the uploaded capture as the frame's photo.
    /// </summary>
    public static void CopyTextureFromTempPath(INeedPhotoLoaderHelp owner, PhotoType photoType, uint pairID, int frameID)
    {
        string srcPath = CommonValue.ImageDir + GetPhotoName_temp(owner, pairID, photoType) + ".jpg";
        string destPath = CommonValue.ImageDir + GetPhotoName(owner, pairID, frameID, photoType) + ".lwp";
        if (File.Exists(srcPath))
        {
            try
            {
                File.Copy(srcPath, destPath, true);
            }
            catch (Exception ee)
            {
                Debug.LogError("PhotoWall copy texture failed." + ee.Message);
            }
        }
    }

    private static WWWForm NewForm(uint pairID, int frameID, PhotoType photoType, string textureMD5)
    {
        WWWForm form = new WWWForm();
        form.AddField("pairId", pairID.ToString());
        form.AddField("frameId", frameID);
        form.AddField("textureType", (byte)photoType);
        form.AddField("textureMD5", textureMD5);
        form.AddField("serverid", ThirdData.m_ServerId);
        return form;
    }
}
