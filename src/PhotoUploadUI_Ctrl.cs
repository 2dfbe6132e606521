/*
 * Runs the profile photo window. On show it downloads and displays the player's small and big
 * photos in two coroutines that run side by side, and it shows the equipped head border icon. The
 * camera and album buttons hand control to PCommonLogic.CaptureTexture, whose callback loads the
 * captured temp images, shows them and uploads the big one. While an upload runs, the
 * m_UploadingInfo field links the upload coroutine to Update, which copies its progress or error
 * onto the big photo each frame. Hiding the window releases the big photo texture and the head
 * border icon that showing it loaded.
 */
using System;
using System.IO;
using System.Collections;

using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.HeadBorder;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Network.SystemSetting;


public class PhotoUploadUI_Ctrl : UIWnd
{
    #region definition of variables

    [SerializeField]
    private UITexture m_BigTexture;     //大图背景
    [SerializeField]
    private UILabel m_BigProgressLabel; //进度显示

    [SerializeField]
    private UISprite m_BigProgressSprite; //进度显示

    [SerializeField]
    private GameObject m_BigLoading;    //加载中
    [SerializeField]
    private GameObject m_BigNoneObj;    //大图没有图片
    [SerializeField]
    private UITexture m_SmallTexture;   //小图背景
    [SerializeField]
    private GameObject m_SmallNoneObj;  //小图没有图片
    [SerializeField]
    private UITexture m_SmallHeadBorder;//称号

    [SerializeField]
    private GameObject m_BtnLocalPhoto; //本地上传按钮

    [SerializeField]
    private UIHeadBorder_Ctrl mPhotoBoxCtrl;
    [SerializeField]
    private GameObject m_HeadBorderRedPoint;

    /// <summary>
    /// Loader of the upload in progress, or null when none is running. CaptureTextureResult sets
    /// it, and Update reads it every frame and sets it back to null once progress reaches 100 or an
    /// error message appears.
    /// </summary>
    private PhotoLoader m_UploadingInfo = null;

    /// <summary>
    /// Name of the head border icon last requested. It is kept so that OnHideWnd can release that
    /// texture with the same callback it was loaded with.
    /// </summary>
    private string m_strHeadBoderName;

    #endregion

    /// <summary>
    /// Cast to byte and passed to PCommonLogic.CaptureTexture to choose the capture source.
    /// </summary>
    private enum CaptureType : byte
    {
        None = 0,
        Camera = 1, //from Camera
        Photo = 2   //from Photo
    }

    public override UIFlag UIID
    {
        get { return UIFlag.ui_photoupload; }
    }

    public override void OnShowWnd( WndData wndData )
    {
        // Clears any progress left from an earlier opening, so a stale percentage never shows
        // before a new upload starts.
        m_BigProgressLabel.text = string.Empty;
        m_BigProgressSprite.fillAmount = 0f;
        m_UploadingInfo = null;

        if (mPhotoBoxCtrl != null)
        {
            mPhotoBoxCtrl.OnHideUI();
        }

        InitPhoto();
        // The local upload button is hidden whenever the HideForIos function switch is on.
        m_BtnLocalPhoto.SetActive(!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos));

        base.OnShowWnd( wndData );
    }

    public override void OnHideWnd()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            // Frees the cached big photo texture for the main player, which was loaded while the
            // window was shown.
            PhotoLoader.ReleaseLocalTexture(player.RoleAttr.RoleID, PhotoType.Big);
        }

        if (mPhotoBoxCtrl != null)
        {
            mPhotoBoxCtrl.OnHideUI();
        }

        if (m_SmallHeadBorder != null)
        {
            m_SmallHeadBorder.mainTexture = null;
        }
        if (!string.IsNullOrEmpty(m_strHeadBoderName))
        {
            // The release passes the same callback used in RefreshHeadBorder's LoadTextureAsync,
            // so that pending load notification is dropped too.
            IconLoader.ReleaseTexture(m_strHeadBoderName, LoadHeadBorderFinished);
        }
        m_strHeadBoderName = null;

        base.OnHideWnd();
	}

    protected override void OnEnable()
    {
        base.OnEnable();
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps exactly one handler
        // attached while the object is active, so a border change made in the picker redraws the
        // small border here.
        HeadBorderData.CurrentHeadBorderChangedEvent += RefreshHeadBorder;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        HeadBorderData.CurrentHeadBorderChangedEvent -= RefreshHeadBorder;
    }

    private void Update()
    {
        // m_Progress is a percentage. A value of 45 gives a fill of 0.45 and the label "45 %". Any
        // value above 100 is shown as "100%" before the reset below, and negative values skip this
        // block.
        if (m_UploadingInfo != null && m_UploadingInfo.m_Progress >= 0f)
        {
            m_BigProgressSprite.fillAmount = m_UploadingInfo.m_Progress / 100.0f;
            m_BigProgressLabel.text = m_UploadingInfo.m_Progress <= 100f ? m_UploadingInfo.m_Progress + " %" : "100%";
            if (m_UploadingInfo.m_Progress >= 100f)
            {
                m_BigProgressLabel.text = string.Empty;
                m_BigProgressSprite.fillAmount = 0f;
                // Dropping the reference ends the progress display. It also makes the error check
                // below see null on the same frame.
                m_UploadingInfo = null;
            }
        }

        if (m_UploadingInfo != null && !string.IsNullOrEmpty(m_UploadingInfo.ErrorMsgUpload))
        {
            // ErrorMsgUpload is used as a tip key and shown in place of the percentage. The
            // reference is dropped so the message is shown once and stays.
            m_BigProgressLabel.text = SystemTips.GetTipsContent(m_UploadingInfo.ErrorMsgUpload);
            m_UploadingInfo = null;
        }
    }

    private void InitPhoto()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            uint playerId = player.RoleAttr.RoleID;
            
            // Both coroutines start in the same frame and run side by side. Each one sets only its
            // own textures, so the order in which they finish does not matter.
            StartCoroutine(DisplayPhotoSmall(playerId));
            StartCoroutine(DisplayPhotoBig(playerId));

            //称号
            RefreshHeadBorder(HeadBorderData.CurrentPhotoBoxID);
        }
    }

    //小图的 显示与下载
    private IEnumerator DisplayPhotoSmall(uint roleId)
    {
        // Starts from the "no photo" state, so a failed or empty download leaves the placeholder
        // showing.
        m_SmallTexture.gameObject.SetActive(false);
        m_SmallNoneObj.SetActive(true);

        PhotoLoader downloadSmall = new PhotoLoader();
        string strMd5Small = XQMD5.GetFileMd5String(CommonValue.ImageDir + roleId + "_" + (byte)PhotoType.Big + ".lwp");

        IEnumerator itor = downloadSmall.DownloadPhoto(roleId,
                                                        PhotoType.Small,
                                                        strMd5Small,
                                                        ServerSetting.DownloadIP,
                                                        ServerSetting.DownloadPort,
                                                        ThirdData.m_ServerId);
        // Drives the download enumerator by hand, with one MoveNext per frame. Whatever the inner
        // step yields is discarded, so each step waits exactly one frame before the next.
        while (itor.MoveNext())
            yield return null;

        //小小图 显示
        if (PhotoLoader.JudgeHasTextureLocal(roleId, PhotoType.Small))
        {
            itor = PhotoLoader.LoadTextureLocal(roleId, PhotoType.Small);
            while (itor.MoveNext())
                yield return null;

            PhotoInfo smallInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Small);
            if (smallInfo != null)
            {
                m_SmallNoneObj.SetActive(false);
                m_SmallTexture.gameObject.SetActive(true);
                m_SmallTexture.mainTexture = smallInfo.m_Texture;

                // Tells other listeners that this role's photo can now be shown. This happens only
                // after the small texture has been set.
                PrideLor.Client.Common.Messengers.Messenger<uint>.Broadcast("PHOTOIPLOAD_SHOW_PHOTO", roleId);
            }
            else
            {
                m_SmallTexture.gameObject.SetActive(false);
                m_SmallNoneObj.SetActive(true);
            }
        }
        else //没有下载到，设置默认图片
        {
            m_SmallTexture.gameObject.SetActive(false);
            m_SmallNoneObj.SetActive(true);
        }
    }
    //大图的 显示与下载
    private IEnumerator DisplayPhotoBig(uint roleId)
    {
        m_BigTexture.gameObject.SetActive(false);
        m_BigNoneObj.gameObject.SetActive(true);
        // The loading indicator stays on through the whole download and local load, and is cleared
        // at the end on every path.
        m_BigLoading.SetActive(true);

        PhotoLoader downloadBig = new PhotoLoader();
        string strMd5Big = XQMD5.GetFileMd5String(CommonValue.ImageDir + roleId + "_" + (byte)PhotoType.Big + ".lwp");

        IEnumerator itor = downloadBig.DownloadPhoto(roleId,
                                                        PhotoType.Big,
                                                        strMd5Big,
                                                        ServerSetting.DownloadIP,
                                                        ServerSetting.DownloadPort,
                                                        ThirdData.m_ServerId);
        while (itor.MoveNext())
            yield return null;

        //大图 显示
        if (PhotoLoader.JudgeHasTextureLocal(roleId, PhotoType.Big))
        {
            itor = PhotoLoader.LoadTextureLocal(roleId, PhotoType.Big);
            while (itor.MoveNext())
                yield return null;
            PhotoInfo bigInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Big);
            if (bigInfo != null)
            {
                m_BigTexture.gameObject.SetActive(true);
                m_BigNoneObj.gameObject.SetActive(false);
                m_BigTexture.mainTexture = bigInfo.m_Texture;
            }
            else
            {
                m_BigTexture.gameObject.SetActive(false);
                m_BigNoneObj.gameObject.SetActive(true);
            }
        }
        else //没有下载到，设置默认图片
        {
            m_BigTexture.gameObject.SetActive(false);
            m_BigNoneObj.gameObject.SetActive(true);
        }

        m_BigLoading.SetActive(false);
    }

    private void OnCaptureTextureResult(string imageName)
    {
        // Callback from PCommonLogic.CaptureTexture. It starts a coroutine because loading and
        // uploading the result take several frames.
        StartCoroutine(CaptureTextureResult(imageName));
    }
    private IEnumerator CaptureTextureResult(string imageName)
    {
        m_SmallTexture.gameObject.SetActive(false);
        m_SmallNoneObj.SetActive(true);

        m_BigTexture.gameObject.SetActive(false);
        m_BigNoneObj.SetActive(true);
        // Unlike in DisplayPhotoBig, the loading indicator is turned off here, because progress is
        // shown through m_UploadingInfo instead.
        m_BigLoading.SetActive(false);

        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            uint roleId = player.RoleAttr.RoleID;
            
            //先隐藏大图和小图
            m_BigTexture.gameObject.SetActive(false);
            m_BigNoneObj.SetActive(true);

            m_SmallTexture.gameObject.SetActive(false);
            m_SmallNoneObj.SetActive(true);

            //小图 显示
            string smallPhotoPath = CommonValue.ImageWWWDir + "temp/" + roleId + "_" + (byte)PhotoType.Small + ".jpg";

            // Loads the captured small image from the temp folder under the key "roleId_type", for
            // example "1001_" followed by the byte value of PhotoType.Small, and then reads it
            // back through GetLocalTexture by role and type.
            IEnumerator itor = PhotoLoader.LoadTextureLocal(roleId + "_" + (byte)PhotoType.Small, smallPhotoPath);
            while (itor.MoveNext())
                yield return null;

            PhotoInfo smallInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Small);
            if (smallInfo != null)
            {
                m_SmallNoneObj.SetActive(false);
                m_SmallTexture.gameObject.SetActive(true);
                m_SmallTexture.mainTexture = smallInfo.m_Texture;
            }
            else
            {
                m_SmallTexture.gameObject.SetActive(false);
                m_SmallNoneObj.SetActive(true);
            }

            //大图 显示
            string bigPhotoPath = CommonValue.ImageWWWDir + "temp/" + roleId + "_" + (byte)PhotoType.Big + ".jpg";

            itor = PhotoLoader.LoadTextureLocal(roleId + "_" + (byte)PhotoType.Big, bigPhotoPath);
            while (itor.MoveNext())
                yield return null;

            PhotoInfo bigInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Big);
            if (bigInfo != null)
            {
                m_BigTexture.gameObject.SetActive(true);
                m_BigNoneObj.SetActive(false);
                m_BigTexture.mainTexture = bigInfo.m_Texture;

                //上传图片
                if (bigInfo != null)
                {
                    PhotoLoader uploader = new PhotoLoader();
                    // Publishing the loader lets Update show its progress and errors while the
                    // coroutine below pumps the upload.
                    m_UploadingInfo = uploader;
                    // The MD5 is taken over the bytes in memory, because the captured image has
                    // not been written to the cache path yet.
                    string strMd5 = XQMD5.GetByteMd5String(bigInfo.m_Bytes);

                    itor = uploader.UplaodPhoto( roleId,
                                            PhotoType.Big,
                                            strMd5,
                                            bigInfo.m_Bytes,
                                            ServerSetting.UploadIP,
                                            ServerSetting.UploadPort, ThirdData.m_ServerId);
                    while (itor.MoveNext())
                        yield return null;


                    // 上传完成之后进行本地缓存
                    if ( uploader.m_Progress == 100f )
                    {
                        uploader.SaveAsLocalTexture( bigInfo.m_Bytes, roleId, PhotoType.Big );

                        // 小图要copy一份
                        string smallPhotoSrcPath = CommonValue.ImageDir + "temp/" + roleId + "_" + (byte)PhotoType.Small + ".jpg";
                        string smallPhotoDestPath = CommonValue.ImageDir + roleId + "_" + (byte)PhotoType.Small + ".lwp";
                        // The small image is only copied from temp into the cache, and is not
                        // uploaded here. The copy overwrites any older cached small photo.
                        CopyLocalTexture( smallPhotoSrcPath, smallPhotoDestPath );
                    }

                    // Both broadcasts are sent after every upload attempt, whether or not the
                    // upload reached 100.
                    PrideLor.Client.Common.Messengers.Messenger<uint>.Broadcast("PHOTOIPLOAD_SHOW_PHOTO", roleId );
                    // Tells the QuestFunction channel of the photo upload after an upload attempt.
                    PrideLor.Client.Common.Messengers.Messenger<uint>.Broadcast("QuestFunction", (uint)PrideLor.Client.Data.Quest.CompleteUseFunction.UF_UploadPhotograph );
                }
            }
            else
            {
                m_BigNoneObj.SetActive(true);
                m_BigTexture.gameObject.SetActive(false);
            }
        }
        else
        {
            // With no main player there is no role ID for the file names, so the capture result is
            // logged and ignored.
            UnityEngine.Debug.LogError("CaptureTextureResult error." + imageName);
        }
    }

    //拷贝本地图片
    private void CopyLocalTexture(string srcPath, string destPath)
    {
        // A missing source file is skipped without any log. A failed copy is logged and not
        // rethrown, so the upload flow that calls it goes on.
        if (File.Exists(srcPath))
        {
            try
            {
                File.Copy(srcPath, destPath, true);
            }
            catch (Exception ee)
            {
                Debug.LogError("Copy texture failed." + ee.Message);
            }
        }
    }

    //删除本地图片
    private void DelLocalDirectory(string path)
    {
        if (Directory.Exists(path))
        {
            try
            {
                // Deletes recursively, so the folder and everything in it are removed.
                Directory.Delete(path, true);
            }
            catch (Exception ee)
            {
                Debug.LogError("Delete texture failed." + ee.Message);
            }
        }
    }

    //点击拍照按钮--直接拍照上传
    private void OnFromCameraClickEvent()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
            InvokeDiffCameraAPI(CaptureType.Camera, player.RoleAttr.RoleID);
    }
    //点击相册按钮--从图片文件选取
    private void OnFromPhotoClickEvent()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
            InvokeDiffCameraAPI(CaptureType.Photo, player.RoleAttr.RoleID);
    }

    //照相机
    private void InvokeDiffCameraAPI(CaptureType type, uint roleId)
    {
        // The capture is written under the temp folder of ImageDir, and CaptureTextureResult later
        // reads the same role-and-type names from ImageWWWDir plus "temp/".
        PCommonLogic.CaptureTexture(OnCaptureTextureResult, (byte)type, roleId, CommonValue.ImageDir + "temp/");
    }


    private void OnCloseBtnClickEvent()
    {
        UIMgr.CloseUI(this);
    }

    #region headBorder region

    private void LoadHeadBorderFinished(string srcName)
    {
        Texture iconTex = IconLoader.GetTexture(srcName);
        if (iconTex != null)
        {
            if (m_SmallHeadBorder != null)
            {
                m_SmallHeadBorder.mainTexture = iconTex;
                // Scales the widget to fit the texture's size, so border art of any size lines up
                // with the photo.
                m_SmallHeadBorder.cachedTransform.localScale = CommonFunc.GetTextureScale(iconTex);
            }
            UIUtils.SetActive(m_SmallHeadBorder, true);
        }
    }

    private void OnClickHeadBorderBtn()
    {
        if (mPhotoBoxCtrl != null)
        {
            mPhotoBoxCtrl.OnInitUI();
        }
    }

    /// <summary>
    /// Runs both on window open and whenever the equipped border changes. It hides the old border
    /// until the new icon has loaded, so a border ID with no icon name leaves it hidden.
    /// </summary>
    private void RefreshHeadBorder(ushort headBoderID)
    {
        UIUtils.SetActive(m_SmallHeadBorder, false);
        m_strHeadBoderName = HeadBorderMgr.GetHeadBoderSrcNameByID(headBoderID);
        if (!string.IsNullOrEmpty(m_strHeadBoderName))
        {
            IconLoader.LoadTextureAsync(m_strHeadBoderName, LoadHeadBorderFinished);
        }

        // The red point shows the head border data's own flag, which is read again on every
        // refresh.
        UIUtils.SetActive(m_HeadBorderRedPoint, HeadBorderData.GetRedPointState());
    }
    #endregion
}
