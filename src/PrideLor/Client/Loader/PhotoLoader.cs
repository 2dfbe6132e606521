/*
 * Moves player photos between the client, an HTTP servlet and a local cache of .lwp files. Each
 * upload, download or delete coroutine drives one WWW request held in m_WWW. It advances
 * m_Progress by one per frame as a rough progress figure and reads the server's verdict from the
 * RESULT response header. ReleaseDownLoad can cut a request short by clearing m_WWW. Downloads
 * write files under the directory set by InitPhotoLoader. The static LoadTextureLocal path reads
 * them back into a reference-counted dictionary of textures, which GetLocalTexture reads and
 * ReleaseLocalTexture frees.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using PrideLor.Client.Common;
using UnityEngine;


namespace PrideLor.Client.Loader
{
    //通用名PhotoLoader， 照片墙拍照今后的用上.
    public class PhotoLoader
    {
        /// <summary>
        /// Rough percentage from 0 to 100, not tied to bytes transferred. Requests start at 10 or
        /// 12 and creep up by one per frame to a cap of 85 or 90. They then jump to 100 or drop to
        /// 0 depending on the branch taken.
        /// </summary>
        public float m_Progress = 0;
        /// <summary>
        /// The request in flight. The wait loops test it for null each frame, so ReleaseDownLoad
        /// can end them by clearing it.
        /// </summary>
        private WWW m_WWW;


        private string m_ErrorMsg = string.Empty;
        /// <summary>
        /// Returns "Upload_Error" when the request reported an error, otherwise "Upload_Error_Data"
        /// when progress ended at 0 (for example RESULT=false), otherwise an empty string. A
        /// missing RESULT header leaves progress near 90 and so yields an empty string.
        /// </summary>
        public string ErrorMsgUpload
        {
            get
            {
                string  str = string.Empty;
                if (!string.IsNullOrEmpty(m_ErrorMsg))
                    str = "Upload_Error";
                else if (m_Progress == 0f)
                    str = "Upload_Error_Data";
                return str;
            }
        }

        /// <summary>
        /// Only reports whether m_ErrorMsg is set. ReleaseDownLoad sets it, so a cancelled transfer
        /// reads as "Download_Error".
        /// </summary>
        public string ErrorMsgDownload
        {
            get
            {
                string  str = string.Empty;
                if (!string.IsNullOrEmpty(m_ErrorMsg))
                    str = "Download_Error";
                return str;
            }
        }


        #region 本地所有的头像、照片
        /// <summary>
        /// Keyed by "roleId_type" image names without the .lwp extension; each entry counts its
        /// users in m_AssetRefer.
        /// </summary>
        private static Dictionary<string, PhotoInfo> m_LocalTextureDic = new Dictionary<string, PhotoInfo>();
        private static string m_AssetDir = string.Empty;
        private static string m_AssetWWWDir = string.Empty;
        /// <summary>
        /// Must run before any save, delete, load or existence check, because every local path is
        /// one of these strings concatenated directly with the image name, so each should end with
        /// a path separator. assetDir is used for file system calls and assetWWWDir as the prefix
        /// for WWW reads.
        /// </summary>
        public static void InitPhotoLoader(string assetDir, string assetWWWDir)
        {
            m_AssetDir = assetDir;
            m_AssetWWWDir = assetWWWDir;
        }
        #endregion

        /// <summary>
        /// Sends textureBytes as the multipart field textureBytes and the other values in the query
        /// string, with photoType sent as its byte value. Progress runs 10, then 12, then +1 per
        /// frame up to 85 while the request runs, then +1 up to 90 while uploadProgress is below 1.
        /// It ends at 100 when RESULT is true, or 0 when RESULT is false or the request failed.
        /// </summary>
        public IEnumerator UplaodPhoto(uint roleId, PhotoType photoType, string textureMD5, byte[] textureBytes, string uploadIP, int uploadPort, string serverId)
        {
            m_Progress = 10;
            string url = "http://" + uploadIP + ":" + uploadPort + "/AndroidServer/servlet/HttpServlet?roleId=" + roleId + "&textureType=" + (byte)photoType + "&textureMD5=" + textureMD5 + "&serverid=" + serverId;
            WWWForm form = new WWWForm();
            form.AddBinaryData("textureBytes", textureBytes);

            m_Progress = 12;
            // The using statement keeps its own reference to the request, so the request is still
            // disposed at the end of the block after m_WWW has been set to null.
            using (m_WWW = new WWW(url, form))
            {
                while (m_WWW != null && !m_WWW.isDone)
                {
                    if (m_Progress < 85)
                    {
                        m_Progress = m_Progress + 1;
                    }
                    yield return null;
                }
                if (m_WWW != null)
                {
                    m_ErrorMsg = m_WWW.error;
                    if (m_WWW.error == null)
                    {
                        while (m_WWW != null && m_WWW.uploadProgress < 1.0f)
                        {
                            if (m_Progress < 90)
                            {
                                m_Progress = m_Progress + 1;
                            }
                            yield return null;
                        }
                        Dictionary<string, string> resp = m_WWW.responseHeaders;
                        // Without a RESULT header no branch runs, and progress stays where the
                        // wait loops left it. bool.Parse accepts only "true" or "false" in any
                        // letter case; any other header text throws.
                        if (resp.ContainsKey("RESULT"))
                        {
                            bool res = bool.Parse(resp["RESULT"]);
                            if (res)
                                m_Progress = 100;
                            else
                            {
                                m_Progress = 0;
                                Debug.Log("Upload failed." + m_WWW.url);
                            }
                        }
                    }
                    else
                    {
                        m_Progress = 0;
                        Debug.LogError("Upload failed.error=" + m_WWW.error);
                    }

                    m_WWW.Dispose();
                    m_WWW = null;
                }
                else
                {
                    m_Progress = 0;
                    Debug.Log("www is null." + roleId);
                }
            }

        }
        /// <summary>
        /// Same request flow as UplaodPhoto, but with a caller-built URL and form. The outcome goes
        /// to onFinish as eSuccess, eResultIsFalse, eNoResults, eWWWError or eWWWISNULL, and the
        /// caller must pass a non-null onFinish since it is invoked unconditionally.
        /// </summary>
        public IEnumerator UplaodPhoto_photoWall(string url, WWWForm wwwForm, Action<EPhotoWallError> onFinish)
        {
            m_Progress = 12;

            using (m_WWW = new WWW(url, wwwForm))
            {
                EPhotoWallError err = EPhotoWallError.eNone;
                while (m_WWW != null && !m_WWW.isDone)
                {
                    if (m_Progress < 85)
                    {
                        //进度缓慢增长
                        m_Progress = m_Progress + 1;
                    }
                    yield return null;
                }

                if (m_WWW != null)
                {
                    //WWW服务端会返回Result,result = true为成功， result = false为失败

                    m_ErrorMsg = m_WWW.error;

                    if (m_WWW.error == null)
                    {
                        while (m_WWW != null && m_WWW.uploadProgress < 1.0f)
                        {
                            if (m_Progress < 90)
                            {
                                m_Progress = m_Progress + 1;
                            }
                            yield return null;
                        }

                        Dictionary<string, string> resp = m_WWW.responseHeaders;
                        if (resp.ContainsKey("RESULT"))
                        {
                            bool res = bool.Parse(resp["RESULT"]);
                            if (res)
                            {
                                m_Progress = 100;
                                err = EPhotoWallError.eSuccess;
                            }
                            else
                            {
                                m_Progress = 0;
                                Debug.Log("Upload failed,result= false," + m_WWW.url);
                                err = EPhotoWallError.eResultIsFalse;
                            }
                        }
                        else
                        {
                            Debug.Log("Upload failed, hasn't result");
                            err = EPhotoWallError.eNoResults;
                        }
                    }
                    else
                    {
                        m_Progress = 0;
                        Debug.LogError("Upload failed,www error=" + m_WWW.error);
                        err = EPhotoWallError.eWWWError;
                    }

                    m_WWW.Dispose();
                    m_WWW = null;
                }
                else
                {
                    // Reached when ReleaseDownLoad cleared m_WWW during the first wait loop; this
                    // resets progress to 0 even though ReleaseDownLoad had set it to 100.
                    m_Progress = 0;
                    Debug.Log("www is null." + url);
                    err = EPhotoWallError.eWWWISNULL;
                }
                onFinish(err);
            }
        }

        /// <summary>
        /// Posts roleId, textureType, textureMD5 and serverid as form fields. With RESULT true the
        /// response body is saved as "roleId_type.lwp", e.g. role 1001 with a type byte of 2 gives
        /// 1001_2.lwp. With RESULT false the local file of that name is deleted. Both cases end at
        /// progress 100, so only m_ErrorMsg and the file on disk tell them apart.
        /// </summary>
        public IEnumerator DownloadPhoto(uint roleId, PhotoType photoType, string textureMD5, string downloadIP, int downloadPort, string serverId)
        {
            string imageName = roleId + "_" + (byte)photoType;
            m_Progress = 10;
            //使用Post方式,
            string path = "http://" + downloadIP + ":" + downloadPort + "/AndroidServer/servlet/HttpDownLoadServlet";
            WWWForm form = new WWWForm();
            form.AddField("roleId", roleId.ToString());
            form.AddField("textureType", (byte)photoType);
            form.AddField("textureMD5", textureMD5);
            form.AddField("serverid", serverId);

            using (m_WWW = new WWW(path, form))
            {
                m_Progress = 12;

                while (m_WWW != null && !m_WWW.isDone)
                {
                    if (m_Progress < 90)
                    {
                        //缓慢进度
                        m_Progress++;
                    }
                    yield return null;
                }

                if ((m_WWW != null))
                {
                    m_ErrorMsg = m_WWW.error;
                    if (m_WWW.error == null)
                    {
                        Dictionary<string, string> resp = m_WWW.responseHeaders;
                        if (resp.ContainsKey("RESULT"))
                        {
                            bool res = bool.Parse(resp["RESULT"]);
                            if (res)
                            {
                                m_Progress = 92;
                                SaveAsLocalTexture(m_WWW.bytes, roleId, photoType);
                            }
                            else
                                DeleteLocalTexture(roleId, photoType);
                            m_Progress = 100;
                        }
                    }
                    else
                    {
                        m_Progress = 0;
                        Debug.LogError("Download failed." + m_WWW.error);
                    }

                    m_WWW.Dispose();
                    m_WWW = null;
                }
                else
                {
                    m_Progress = 0;
                    Debug.Log("www is null," + imageName);
                }
            }
        }

        /// <summary>
        /// Like DownloadPhoto, but the file name comes from photoName and the result goes to
        /// onFinish when one is given. A true RESULT also needs an ISNEW header, because the
        /// dictionary indexer throws when that key is missing.
        /// </summary>
        public IEnumerator DownloadPhoto_photoWall(string url, WWWForm form, string photoName, Action<EPhotoWallError> onFinish)
        {
            m_Progress = 10;

            using (m_WWW = new WWW(url, form))
            {
                EPhotoWallError err = EPhotoWallError.eNone;
                m_Progress = 12;

                while (m_WWW != null && !m_WWW.isDone)
                {
                    if (m_Progress < 90)
                    {
                        //进度缓慢增长
                        m_Progress++;
                    }
                    yield return null;
                }

                if ((m_WWW != null))
                {
                    m_ErrorMsg = m_WWW.error;
                    if (m_WWW.error == null)
                    {
                        Dictionary<string, string> resp = m_WWW.responseHeaders;
                        if (resp.ContainsKey("RESULT"))
                        {
                            bool res = bool.Parse(resp["RESULT"]);
                            if (res)
                            {
                                m_Progress = 92;

                                //获取isNew字段，看服务器端该文件是否是新文件，如果是新文件，就不存储了
                                string isNewPic = resp["ISNEW"];
                                bool isNew = bool.Parse(isNewPic);
                                if (!isNew)
                                {
                                    DoSaveAsLocalTexture(m_WWW.bytes, photoName);
                                }

                                err = EPhotoWallError.eSuccess;
                            }
                            else
                            {
                                // The extension is appended here because DoDeleteLocalTexture
                                // expects the full file name, while DoSaveAsLocalTexture adds .lwp
                                // itself.
                                DoDeleteLocalTexture(photoName + ".lwp");
                                err = EPhotoWallError.eResultIsFalse;
                            }
                            m_Progress = 100;
                        }
                        else
                        {
                            err = EPhotoWallError.eNoResults;
                        }
                    }
                    else
                    {
                        m_Progress = 0;
                        Debug.LogError("Download failed." + m_WWW.error);
                        err = EPhotoWallError.eWWWError;
                    }

                    m_WWW.Dispose();
                    m_WWW = null;
                }
                else
                {
                    m_Progress = 0;
                    Debug.Log("www is null," + photoName);
                    err = EPhotoWallError.eWWWISNULL;
                }

                if (onFinish != null)
                {
                    onFinish(err);
                }
            }
        }


        /// <summary>
        /// Sends a delete request and reports only through progress and m_ErrorMsg. RESULT true and
        /// false both end at 100, a WWW error or a cleared request ends at 0, and a missing RESULT
        /// header leaves progress at most 90.
        /// </summary>
        public IEnumerator DeletePhoto_photoWall(string url, WWWForm form)
        {
            m_Progress = 10;

            using (m_WWW = new WWW(url, form))
            {
                m_Progress = 12;

                while (m_WWW != null && !m_WWW.isDone)
                {
                    if (m_Progress < 90)
                    {
                        //进度缓慢增长
                        m_Progress++;
                    }
                    yield return null;
                }

                if ((m_WWW != null))
                {

                    m_ErrorMsg = m_WWW.error;
                    if (m_WWW.error == null)
                    {
                        Dictionary<string, string> resp = m_WWW.responseHeaders;
                        if (resp.ContainsKey("RESULT"))
                        {
                            bool res = bool.Parse(resp["RESULT"]);
                            if (res)
                            {
                                m_Progress = 92;
                            }
                            else
                            {
                                Debug.Log("Delete failed RESULT=" + res);
                            }
                            m_Progress = 100;
                        }
                    }
                    else
                    {
                        m_Progress = 0;
                        Debug.LogError("Delete failed." + m_WWW.error);
                    }

                    m_WWW.Dispose();
                    m_WWW = null;
                }
                else
                {
                    m_Progress = 0;
                    Debug.Log("www is null," + url);
                }
            }
        }

        /// <summary>
        /// Only drops the reference. The running coroutine sees m_WWW as null on its next frame
        /// during its first wait loop, leaves that loop and takes the null branch. That branch sets
        /// progress back to 0, while m_ErrorMsg keeps the disconnection text.
        /// </summary>
        public void ReleaseDownLoad()
        {
            if (m_WWW != null)
            {
                m_WWW = null;
                m_Progress = 100f;
                m_ErrorMsg = "Disconnection By ReleaseDownLoad";
            }
        }








        #region 保存本地照片并添加到活性图片列表

        /// <summary>
        /// Names the file "roleId_type" and writes it through DoSaveAsLocalTexture; it saves to
        /// disk only and leaves the in-memory dictionary unchanged.
        /// </summary>
        public void SaveAsLocalTexture(byte[] textureBytes, uint roleId, PhotoType photoType)
        {
            string imageName = roleId + "_" + (byte)photoType;
            DoSaveAsLocalTexture(textureBytes, imageName);
        }

        public void DoSaveAsLocalTexture(byte[] textureBytes, string imageName)
        {
            // Writes nothing for null or empty bytes. The target directory is created if missing,
            // and FileMode.Create replaces any existing file of that name.
            string filePath = m_AssetDir + imageName + ".lwp";
            if (textureBytes != null && textureBytes.Length > 0)
            {
               
                    if (!Directory.Exists(m_AssetDir))
                        Directory.CreateDirectory(m_AssetDir);

                    using (FileStream fs = new FileStream(filePath, FileMode.Create))
                    {
                        fs.Write(textureBytes, 0, textureBytes.Length);
                        // The using block disposes the stream after this explicit close as well. A
                        // failed close is retried once and logged only if the retry also fails.
                        try
                        {
                            fs.Close();
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                fs.Close();
                            }
                            catch (Exception exx)
                            {
                                Debug.LogError("PhotoLoader,Save texture to local failed."
                                    + ex + "," + exx);
                            }
                        }
                    }
            }
        }

        #endregion 保存本地照片

        #region 删除指定类型的照片
        private void DeleteLocalTexture(uint roleId, PhotoType photoType)
        {
            string  imageName = roleId + "_" + (byte)photoType + ".lwp";
            DoDeleteLocalTexture(imageName);
        }
        /// <summary>
        /// Takes the name with its extension. A missing file is ignored, and a failed delete is
        /// logged rather than thrown.
        /// </summary>
        public static void DoDeleteLocalTexture(string imageNameExt)
        {
            string filePath = m_AssetDir + imageNameExt;
            if (File.Exists(filePath))
            {
                try
                {
                    File.Delete(filePath);
                }
                catch (System.Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }
        #endregion 删除指定类型的照片

        #region 加载本地照片到活性图片列表
        /// <summary>
        /// filePath is handed to WWW, so it must be in URL form. A successful read either adds a
        /// new entry with one reference or adds a reference to the existing entry. In the second
        /// case the texture and bytes are replaced, and the old texture destroyed, only when the
        /// MD5 of the new bytes differs from the cached bytes. A failed read leaves the dictionary
        /// unchanged.
        /// </summary>
        public static IEnumerator LoadTextureLocal(string imageName, string filePath)
        {
            WWW www = null;
            using (www = new WWW(filePath))
            {
                while (www != null && !www.isDone)
                    yield return null;

                if (www != null)
                {
                    if (www.error == null)
                    {
                        PhotoInfo pInfo = null;
                        if (m_LocalTextureDic.ContainsKey(imageName))
                        {
                            pInfo = m_LocalTextureDic[imageName];
                            //<- 需要更新相同的图片,这文件名是一样的
                            ++pInfo.m_AssetRefer;

                            string strBytesMd5 = XQMD5.GetByteMd5String(pInfo.m_Bytes);
                            string strFileMd5 = XQMD5.GetByteMd5String(www.bytes);
                            if (!strFileMd5.Equals(strBytesMd5))
                            {
                                //需要更新图片
                                if (pInfo.m_Texture != null)
                                {
                                    UnityEngine.Object.Destroy(pInfo.m_Texture);
                                }
                                pInfo.m_Texture = www.texture;
                                pInfo.m_Bytes = www.bytes;
                            }
                        }
                        else
                        {
                            pInfo = new PhotoInfo();
                            pInfo.m_AssetRefer = 1;
                            pInfo.m_Texture = www.texture;
                            pInfo.m_Bytes = www.bytes;
                            m_LocalTextureDic.Add(imageName, pInfo);
                        }
                    }
                    else
                    {
                        Debug.LogError("Load Local failed." + www.error);
                    }
                    www.Dispose();
                    www = null;
                }
                else
                {
                    Debug.LogError("www is null.");
                }
            }
        }

        public static IEnumerator LoadTextureLocal(uint roleId, PhotoType photoType)
        {
            string imageName = roleId + "_" + (byte)photoType;
            var itor = DoLoadTextureLocal(imageName);
            while (itor.MoveNext())
                yield return null;
        }

        /// <summary>
        /// Reads through m_AssetWWWDir plus the .lwp name, while the dictionary key stays without
        /// the extension.
        /// </summary>
        public static IEnumerator DoLoadTextureLocal(string imageName)
        {
            string filePath = m_AssetWWWDir + imageName + ".lwp";
            var itor = LoadTextureLocal(imageName, filePath);
            while (itor.MoveNext())
                yield return null;
        }

        #endregion 加载本地照片到活性图片列表

        #region 从活性图片列表移除本地照片

        public static void ReleaseLocalTexture(uint roleId, PhotoType photoType)
        {
            string imageName = roleId + "_" + (byte)photoType;
            DoReleaseLocalTexture(imageName);
        }

        /// <summary>
        /// Each call undoes one load: with two loads, the first release leaves one reference and
        /// the second destroys the texture and removes the key. Names not in the dictionary are
        /// ignored.
        /// </summary>
        public static void DoReleaseLocalTexture(string imageName)
        {
            if (m_LocalTextureDic.ContainsKey(imageName))
            {
                PhotoInfo pInfo = m_LocalTextureDic[imageName];
                if (pInfo != null)
                {
                    pInfo.m_AssetRefer--;
                    if (pInfo.m_AssetRefer <= 0)
                    {
                        if (pInfo.m_Texture != null)
                        {
                            UnityEngine.Object.Destroy(pInfo.m_Texture);
                        }
                        pInfo.m_Texture = null;
                        pInfo.m_Bytes = null;
                        m_LocalTextureDic.Remove(imageName);
                    }
                }
            }
        }
        #endregion 从活性图片列表移除本地照片

        #region 获得活性图片列表中的照片
        /// <summary>
        /// Returns null for names never loaded or already fully released; the file on disk is not
        /// consulted.
        /// </summary>
        public static PhotoInfo GetLocalTexture(uint roleId, PhotoType photoType)
        {
            string imageName = string.Empty + roleId + "_" + (byte)photoType;
            return DoGetLocalTexture(imageName);
        }

        public static PhotoInfo DoGetLocalTexture(string imageName)
        {
            if (m_LocalTextureDic.ContainsKey(imageName))
                return m_LocalTextureDic[imageName];
            return null;
        }
        #endregion 获得活性图片列表中的照片

        #region 判断本地是否有指定图片

        /// <summary>
        /// Checks the file under m_AssetDir, not the dictionary, so it can return true for a photo
        /// that has not been loaded.
        /// </summary>
        public static bool JudgeHasTextureLocal(uint roleId, PhotoType photoType)
        {
            string imageName = roleId + "_" + (byte)photoType + ".lwp";
            return DoJudgeHasTextureLocal(imageName);
        }

        public static bool DoJudgeHasTextureLocal(string filePath)
        {
            return File.Exists(m_AssetDir + filePath);
        }

        #endregion 判断本地是否有指定图片
    }
}
