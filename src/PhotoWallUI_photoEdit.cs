/*
 * Lets a couple's photo-wall frame be viewed and, in self mode, replaced with a new photo taken by
 * the camera or picked locally. OnShowWnd reads the mode, frame and pair id, then lays out the
 * self or the others panel and starts a coroutine that downloads and shows the small and big
 * photos. An upload runs as a handshake: the capture callback asks the server for permission, a
 * zero result starts CaptureTextureResult, and that loads the temp images and uploads the big one.
 * OnUploadFinish then reports the outcome back to the server. Update polls the shared upload
 * loader to drive the progress bar, and m_bWaitingFinishMsg makes the sync message that follows
 * our own report be ignored.
 */
using UnityEngine;
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Loading;

public class PhotoWallUI_photoEdit : UIWnd ,INeedPhotoLoaderHelp {
    /// <summary>
    /// The byte value is handed straight to PCommonLogic.CaptureTexture, so the member order (None
    /// 0, Camera 1, Photo 2) matters.
    /// </summary>
    private enum CaptureType : byte
    {
        None,
        Camera,
        Photo
    }
    [SerializeField]
    private UITexture m_BigTexture;
    [SerializeField]
    private UILabel m_BigProgressLabel;
    [SerializeField]
    private UISprite m_BigProgressSprite;
    [SerializeField]
    private GameObject m_BigLoading;
    [SerializeField]
    private GameObject m_BigNoneObj;

    [SerializeField]
    private UITexture m_SmallTexture;
    [SerializeField]
    private GameObject m_SmallNoneObj;

    [SerializeField]
    private GameObject m_BtnLocalPhoto;
    [SerializeField]
    private GameObject m_BtnTakePhoto;

    [SerializeField]
    private UITexture m_BigTexture_ohters;
    [SerializeField]
    private GameObject m_BigLoading_ohters;
    [SerializeField]
    private GameObject m_BigNoneObj_ohters;

    /// <summary>
    /// Loader of the upload in progress; Update reads its progress and sets it back to null once it
    /// reaches 100 or reports an error.
    /// </summary>
    private PhotoLoader m_UploadingInfo = null;
    /// <summary>
    /// Names of downloaded photos currently shown; the loader helper releases them when the window
    /// hides.
    /// </summary>
    private string m_smallPhotoAsset = string.Empty;
    private string m_bigPhotoAsset = string.Empty;
    /// <summary>
    /// Names of the temp images shown during an upload, kept apart so each one can be released
    /// before it is reloaded.
    /// </summary>
    private string m_smallPhotoName_temp = string.Empty;
    private string m_bigPhotoName_temp = string.Empty;
    /// <summary>
    /// Image name given by the capture callback; it is stored here because the upload only starts
    /// after the server's permission reply.
    /// </summary>
    private string m_photoName = string.Empty;

    private PrideLor.Client.Logic.Couple.IPhotoFrameInfo m_frame = null;
    private EPhotoWallMode m_mode = EPhotoWallMode.eSelf;
    private uint m_pairID = 0;
    private CaptureType m_captureType = CaptureType.None;

    private UnityEngine.Coroutine m_coroutineUpload = null;
    private UnityEngine.Coroutine m_coroutineDisplay = null;
    /// <summary>
    /// Server reply that allowed the current upload; OnUploadFinish reads its remaining and total
    /// upload counts for the success tip.
    /// </summary>
    private GameMSG_S2C_UploadPhotoResult m_msg = null;
    /// <summary>
    /// Set when our finish report is sent, so the next MSG_S2C_SyncUploadPhoto does not trigger a
    /// second refresh of the same photo.
    /// </summary>
    private bool m_bWaitingFinishMsg = false;
	public override UIFlag UIID { get { return UIFlag.ui_photowall_upload; } }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UploadPhotoResult, OnNetMsg_UploadPhoto);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncUploadPhoto, OnNetMsg_SyncUpload);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SelectPhotoWallStyleResult, OnNetMsg_chooseStyle);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestSeparateSuc, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestDivorceSuc, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyBeSeparated, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyDivorced, NotifyBeSeparated);
    }
	
    public override void OnShowWnd(WndData wndData)
    {
		// The cast assumes ExData always carries a PhotoWallUploadParam; the layout and loads
		// below depend on these three values.
		PhotoWallUploadParam param = wndData.ExData as PhotoWallUploadParam;
        m_mode = param.m_mode;
        m_frame = param.m_frame;
        m_pairID = param.m_pairID;

        InitUI();
        InitPhoto();
        base.OnShowWnd(wndData);
    }

	public override void OnHideWnd() {
        // A window closed mid-upload still sends a failed finish report so the server does not
        // keep the frame waiting.
        if(null != m_coroutineUpload)
        {
            StopCoroutine_upload();
            SendMsg_uploadPhotoFinish(false);
        }
        StopCoroutine_display();
        m_bWaitingFinishMsg = false;

        // All four names are released, covering both the downloaded photos and any temp images
        // from an upload.
        PhotoWallUI_loaderhelp.ReleasePhoto(this, ref m_smallPhotoAsset);
        PhotoWallUI_loaderhelp.ReleasePhoto(this,ref m_bigPhotoAsset);
        PhotoWallUI_loaderhelp.ReleasePhoto(this,ref m_smallPhotoName_temp);
        PhotoWallUI_loaderhelp.ReleasePhoto(this,ref m_bigPhotoName_temp);
        base.OnHideWnd();
    }

    void Update()
    {
        // A negative progress is treated as not started yet; at 42.5 the bar fills to 0.425 and
        // the label reads "42.5 %".
        if (null != m_UploadingInfo && m_UploadingInfo.m_Progress >= 0.0f)
        {
            m_BigProgressSprite.fillAmount = m_UploadingInfo.m_Progress / 100.0f;
            m_BigProgressLabel.text = m_UploadingInfo.m_Progress <= 100.0f ? m_UploadingInfo.m_Progress + " %" : "100%";
            // At 100 the bar and label are cleared and tracking stops, so later frames leave the
            // UI alone.
            if (m_UploadingInfo.m_Progress >= 100.0f)
            {
                m_BigProgressLabel.text = string.Empty;
                m_BigProgressSprite.fillAmount = 0.0f;
                m_UploadingInfo = null;
            }
        }
        // An upload error replaces the label with the matching tip text and stops tracking.
        if(null != m_UploadingInfo && !string.IsNullOrEmpty(m_UploadingInfo.ErrorMsgUpload))
        {
            m_BigProgressLabel.text = SystemTips.GetTipsContent(m_UploadingInfo.ErrorMsgUpload);
            m_UploadingInfo = null;
        }
    }

    private void InitUI()
    {
        // Self mode shows the capture buttons and the small and big previews; any other mode shows
        // only the others' big photo.
        bool bShow_self = m_mode == EPhotoWallMode.eSelf;
        m_BtnTakePhoto.gameObject.SetActive(bShow_self);
        m_BtnLocalPhoto.gameObject.SetActive(bShow_self);
        m_SmallTexture.transform.parent.gameObject.SetActive(bShow_self);
        m_BigTexture.transform.parent.gameObject.SetActive(bShow_self);
        m_BigTexture_ohters.transform.parent.gameObject.SetActive(!bShow_self);
        if(bShow_self)
        {
            m_BigProgressLabel.text = string.Empty;
            m_BigProgressSprite.fillAmount = 0.0f;
            m_UploadingInfo = null;
            // The local photo button is hidden whenever the HideForIos function switch is on, even
            // in self mode.
            m_BtnLocalPhoto.SetActive(!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos));
            EnableBtn();
            ShowPhoto(m_BigTexture, m_BigNoneObj,false);
            ShowPhoto(m_SmallTexture, m_SmallNoneObj,false);
        }else
        {
            ShowPhoto(m_BigTexture_ohters, m_BigNoneObj_ohters,false);
        }
    }

    private void InitPhoto()
    {
        // Stopping any running display first keeps two coroutines from writing the same textures.
        StopCoroutine_display();
        m_coroutineDisplay = StartCoroutine(DisplayPhoto());
    }

    System.Collections.IEnumerator DisplayPhoto()
    {
        if(m_mode == EPhotoWallMode.eSelf)
        {
            // The small photo is loaded only in self mode, because the others panel has no small
            // preview.
            yield return StartCoroutine(DisplayPhotoSmall());
        }
        yield return StartCoroutine(DisplayPhotoBig());
        // The handle is cleared only after both photos finish; StopCoroutine_display clears it
        // when the coroutine is cut short.
        m_coroutineDisplay = null;
    }

    System.Collections.IEnumerator DisplayPhotoSmall()
    {
        // The placeholder stays visible unless the frame has a photo and both the download and the
        // local load succeed.
        ShowPhoto(m_SmallTexture, m_SmallNoneObj, false);
        if(m_frame.State != EPhotoFrameState.eHasPhoto)
        {
            yield break;
        }
        string photoName = PhotoWallUI_loaderhelp.GetPhotoName(this, m_pairID, m_frame.ID, PhotoType.Small);
        EPhotoWallError error = EPhotoWallError.eNone;
        // The download reports its result through the callback, so error is read only after the
        // nested coroutine has finished.
        var itor = PhotoWallUI_loaderhelp.DownLoadPhoto(this, m_pairID, m_frame.ID, PhotoType.Small, (EPhotoWallError err) => { error = err; });
        yield return StartCoroutine(itor);
        if (error != EPhotoWallError.eSuccess)
        {
            yield break;
        }
        itor = PhotoWallUI_loaderhelp.LoadPhotoLocal(this, photoName, (PhotoInfo photoInfo) => 
        {
            if (photoInfo != null)
            {
                ShowPhoto(m_SmallTexture, m_SmallNoneObj, true, photoInfo.m_Texture);
                // Recording the name only after a successful load means OnHideWnd releases only
                // photos that were really loaded.
                m_smallPhotoAsset = photoName;
            }
        });
        yield return StartCoroutine(itor);
    }

    System.Collections.IEnumerator DisplayPhotoBig()
    {
        // The same method serves both modes by choosing the self or the others widgets here.
        var texture = m_mode == EPhotoWallMode.eSelf ? m_BigTexture : m_BigTexture_ohters;
        var defaultTexObj = m_mode == EPhotoWallMode.eSelf ? m_BigNoneObj : m_BigNoneObj_ohters;
        var loadingObj = m_mode == EPhotoWallMode.eSelf ? m_BigLoading : m_BigLoading_ohters;
        ShowPhoto(texture, defaultTexObj, false);
        loadingObj.SetActive(false);
        if (m_frame.State != EPhotoFrameState.eHasPhoto)
        {
            yield break;
        }
        // The loading indicator is shown only while a photo is expected, and it is hidden again
        // once the texture is shown.
        loadingObj.SetActive(true);
        EPhotoWallError error = EPhotoWallError.eNone;
        string photoName = PhotoWallUI_loaderhelp.GetPhotoName(this, m_pairID, m_frame.ID ,PhotoType.Big);
        var itor = PhotoWallUI_loaderhelp.DownLoadPhoto(this, m_pairID, m_frame.ID, PhotoType.Big, (EPhotoWallError err) => { error = err; });
        yield return StartCoroutine(itor);
        if (error != EPhotoWallError.eSuccess)
        {
            yield break;
        }
        itor = PhotoWallUI_loaderhelp.LoadPhotoLocal(this, photoName, (PhotoInfo photoInfo) => 
        {
            if (photoInfo != null)
            {
                ShowPhoto(texture, defaultTexObj, true, photoInfo.m_Texture);
                m_bigPhotoAsset = photoName;
                loadingObj.SetActive(false);
            }
        });
        yield return StartCoroutine(itor);
    }

    private void OnCaptureTextureResult(string imageName)
    {
        m_photoName = imageName;
        SendMsg_uploadPhoto();
    }

    /// <summary>
    /// Loads the small and then the big temp image written by the capture and shows them in the
    /// previews. The callback gets true and the big info only if both loads succeed, otherwise
    /// false and null. The buttons stay disabled until OnUploadFinish turns them back on.
    /// </summary>
    System.Collections.IEnumerator LoadTempPhoto(Action<bool, PhotoInfo> callback)
    {
        ShowPhoto(m_SmallTexture, m_SmallNoneObj,false);
        ShowPhoto(m_BigTexture, m_BigNoneObj,false);
        m_BigLoading.SetActive(false);
        EnableBtn(false);
        // The previous temp image is released before its name is replaced, so repeated uploads do
        // not keep old textures loaded.
        PhotoWallUI_loaderhelp.ReleasePhoto(this,ref m_smallPhotoName_temp);
        string smallTempNme = PhotoWallUI_loaderhelp.GetPhotoName_temp(this, m_pairID, PhotoType.Small);
        PhotoInfo smallInfo = null;
        var itor = PhotoWallUI_loaderhelp.LoadPhotoLocal_temp(this, smallTempNme, (PhotoInfo photoinfo) => {smallInfo = photoinfo;});
        yield return StartCoroutine(itor);
        if (null != smallInfo)
        {
            ShowPhoto(m_SmallTexture, m_SmallNoneObj, true, smallInfo.m_Texture);
            m_smallPhotoName_temp = smallTempNme;
        }
        else
        {
            callback(false, null);
            yield break;
        }

        PhotoWallUI_loaderhelp.ReleasePhoto(this, ref m_bigPhotoName_temp);
        string bigTempName = PhotoWallUI_loaderhelp.GetPhotoName_temp(this,m_pairID, PhotoType.Big);
        PhotoInfo bigInfo = null;
        itor = PhotoWallUI_loaderhelp.LoadPhotoLocal_temp(this, bigTempName, (PhotoInfo photoInfo) =>{ bigInfo = photoInfo;});
        yield return StartCoroutine(itor);
        if (null != bigInfo)
        {
            ShowPhoto(m_BigTexture, m_BigNoneObj, true, bigInfo.m_Texture);
            m_bigPhotoName_temp = bigTempName;
        }
        else
        {
            callback(false, null);
            yield break;
        }
        callback(true, bigInfo);
    }

    /// <summary>
    /// Only the big image is uploaded. On success both temp images are copied into the frame's
    /// regular photo paths, so later downloads find them locally.
    /// </summary>
    System.Collections.IEnumerator CaptureTextureResult(string imageName)
    {
        bool bLoadPhoto = false;
        PhotoInfo bigPhotoInfo = null;
        var itor = LoadTempPhoto((bool ret, PhotoInfo photoInfo) =>
        {
            bLoadPhoto = ret;
            bigPhotoInfo = photoInfo;
        });
        yield return StartCoroutine(itor);
        if (!bLoadPhoto)
        {
            OnUploadFinish(EPhotoWallError.PhotoWall_TakePhotoFailed);
            yield break;
        }

        // Cleared so the loader callback below captures the first loader of this upload for Update
        // to poll.
        m_UploadingInfo = null;
        EPhotoWallError error = EPhotoWallError.eNone;
        itor = PhotoWallUI_loaderhelp.UploadPhoto(this, bigPhotoInfo, m_pairID, m_frame.ID,
          PhotoType.Big, (PhotoLoader loader) => { if (null == m_UploadingInfo) m_UploadingInfo = loader; }, (EPhotoWallError err) => { error = err; });
        yield return StartCoroutine(itor);
        // Success needs all three: a tracked loader, progress of at least 100, and an eSuccess
        // result.
        if (null != m_UploadingInfo && m_UploadingInfo.m_Progress >= 100 && EPhotoWallError.eSuccess == error)
        {
            PhotoWallUI_loaderhelp.CopyTextureFromTempPath(this, PhotoType.Big, m_pairID, m_frame.ID);
            PhotoWallUI_loaderhelp.CopyTextureFromTempPath(this, PhotoType.Small, m_pairID, m_frame.ID);
            OnUploadFinish(EPhotoWallError.PhotoWall_UploadPhotoSuccess);
        }
        else
        {
            OnUploadFinish(EPhotoWallError.PhotoWall_UploadPhotoFailed);
        }
    }

    /// <summary>
    /// Called on every end of an upload coroutine, including a failed temp load. Any code other
    /// than UploadPhotoSuccess is reported to the server as a failure, and the same code names the
    /// tip shown.
    /// </summary>
    private void OnUploadFinish(EPhotoWallError e)
    {
        EnableBtn();
        bool suc = e == EPhotoWallError.PhotoWall_UploadPhotoSuccess;
        string tipsContent = null;
        string[] strParam = null;
        if (suc)
        {
            // The first parameter is left empty and the next two fill in the remaining and total
            // upload counts from the permission reply.
            strParam = new string[] { string.Empty, m_msg.m_nLeftUploadCount.ToString(),m_msg.m_nTotalUploadCount.ToString()};
        }
        tipsContent = SystemTips.GetTipsContent(e.ToString(), strParam);
        SendMsg_uploadPhotoFinish(suc);
        TipsBoxMgr.ShowOKTipsBox(tipsContent);
        m_coroutineUpload = null;
    }

    private void ShowPhoto(UITexture tex, UnityEngine.GameObject defTex, bool showFlag = true ,UnityEngine.Texture texAsset = null)
    {
        // When the texture is hidden its mainTexture is left as it was; it is assigned only when
        // showFlag is true.
        tex.gameObject.SetActive(showFlag);
        defTex.SetActive(!showFlag);
        if (showFlag&& null != tex)
        {
            tex.mainTexture = texAsset;
        }
    }

    private void EnableBtn(bool b = true)
    {
        m_BtnLocalPhoto.GetComponent<UIImageButton>().isEnabled = b;
        m_BtnTakePhoto.GetComponent<UIImageButton>().isEnabled = b;
    }

    private void OnFromCameraClickEvent()
    {
        m_captureType = CaptureType.Camera;
        InvokeDiffCameraAPI(m_captureType,m_pairID);
    }

    private void OnFromPhotoClickEvent()
    {
        m_captureType = CaptureType.Photo;
        InvokeDiffCameraAPI(m_captureType, m_pairID);
    }

    private void InvokeDiffCameraAPI(CaptureType type, uint roleId)
    {
        // The pair id is passed as the role id, and images are written under the temp subfolder
        // that LoadTempPhoto reads from.
        PCommonLogic.CaptureTexture(new PCallback<string>(OnCaptureTextureResult), (byte)type, roleId, CommonValue.ImageDir + "temp/", 256, 256, 128, 128);
    }
    private void OnCloseBtnClickEvent()
    {
        CloseWnd();
    }

    /// <summary>
    /// Asks permission to upload into this style and frame; MsgWaitMgr waits for
    /// MSG_S2C_UploadPhotoResult.
    /// </summary>
    private void SendMsg_uploadPhoto()
    {
        NetworkMgr.SendMsg(new GameMSG_C2S_UploadPhoto()
        {
            m_nStyleID = m_frame.StyleID,
            m_nPhotoFrameIndex = m_frame.ID
        });
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_UploadPhotoResult);
    }

    private void OnNetMsg_UploadPhoto(GameMsgBase msg)
    {
        m_msg = msg as GameMSG_S2C_UploadPhotoResult;
        // A zero result starts the upload, stopping any display or earlier upload first so they
        // cannot overwrite the previews.
        if (null != m_msg && (0 == m_msg.m_result))
        {
            StopCoroutine_display();
            StopCoroutine_upload();
            m_coroutineUpload = StartCoroutine(CaptureTextureResult(m_photoName));
        }else
        {
            string tipsContent = string.Empty;
            // Nonzero codes are mapped to an EErrorCode_photowall name for their tip; an unknown
            // code or a missing tip falls back to the generic request-failed text and is logged.
            string errorName = Enum.GetName(typeof(EErrorCode_photowall), m_msg.m_result);
            if(!string.IsNullOrEmpty(errorName))
            {
                tipsContent = SystemTips.GetTipsContent(errorName);
            }
            if (string.IsNullOrEmpty(tipsContent))
            {
                Debug.LogError("OnNetMsg_UploadPhoto,error=" + m_msg.m_result);
                tipsContent = SystemTips.GetTipsContent(EPhotoWallError.PhotoWall_RequestUploadFailed.ToString());
            }
            TipsBoxMgr.ShowOKTipsBox(tipsContent);
        }
    }

    private void SendMsg_uploadPhotoFinish(bool b)
    {
        NetworkMgr.SendMsg(new GameMSG_C2S_InformUploadPhotoResult()
        {
            m_bSuccess = b,
            m_nStyleID = m_frame.StyleID,
            m_nPhotoFrameIndex = m_frame.ID
        });
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_InformPhoneUploadResultRet);
        // The flag is cleared either by the next sync message or when the window hides.
        m_bWaitingFinishMsg = true;
    }

    private void OnNetMsg_SyncUpload(GameMsgBase msg)
    {
        GameMSG_S2C_SyncUploadPhoto msgRel = msg as GameMSG_S2C_SyncUploadPhoto;
        // The photo is reloaded only for a successful sync of this exact style and frame that is
        // not the echo of our own report; the flag is cleared in every case.
        if (null != msgRel && msgRel.m_result
            && !m_bWaitingFinishMsg 
            && m_frame.StyleID == msgRel.m_nStyleID
            && m_frame.ID == msgRel.m_nFrameID)
        {
            m_frame.State = EPhotoFrameState.eHasPhoto;
            InitPhoto();
        }
        m_bWaitingFinishMsg = false;
    }

    private void OnNetMsg_chooseStyle(GameMsgBase msg)
    {
        GameMSG_S2C_SelectPhotoWallStyleResult msgRet = msg as GameMSG_S2C_SelectPhotoWallStyleResult;
        // A successful style change to a different wall than this frame's style means the frame no
        // longer applies, so the window closes once the tip is confirmed.
        if(null != msgRet && 0 == msgRet.m_nResult&& msgRet.m_nPhotoWallID != m_frame.StyleID)
        {
            string tipsContent = SystemTips.GetTipsContent(EPhotoWallError.PhotoWall_ChangeStyleByOthers.ToString());
            TipsBoxMgr.ShowOKTipsBox(tipsContent, () => { CloseWnd(); });
        }
    }

    private void StopCoroutine_display()
    {
        if(null != m_coroutineDisplay)
        {
            StopCoroutine(m_coroutineDisplay);
            m_coroutineDisplay = null;
        }
    }

    private void StopCoroutine_upload()
    {
        if (null != m_coroutineUpload)
        {
            StopCoroutine(m_coroutineUpload);
            m_coroutineUpload = null;
        }
    }

    /// <summary>
    /// Registered for separation and divorce messages; the couple's wall no longer applies, so the
    /// window closes.
    /// </summary>
    private void NotifyBeSeparated(GameMsgBase msg)
    {
        CloseWnd();
    }

    private void CloseWnd()
    {
        UIMgr.CloseUI(this);
    }
}
