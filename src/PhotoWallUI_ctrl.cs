/*
 * Runs the photo wall window for a couple: it checks the window parameter, picks self or others
 * mode by comparing the wall's couple id with the local pair id, builds the style list from the
 * wall config, then sets up the edit panel, the wall panel and the wall model. Clicks from those
 * parts come back through delegates wired in InitDel. Actions that change server state show a
 * confirmation box, send a request and start a wait. The reply handlers registered in Start then
 * change the style and frame objects in place and refresh only the affected UI. m_curStyle is the
 * selected style and m_tryStyle the one previewed on the model. Any separation or divorce message
 * closes the window.
 */
using UnityEngine;
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using System.Collections.Generic;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.Wedding;

/// <summary>
/// Implements INeedPhotoLoaderHelp so that it can be handed, with the pair id, to
/// PhotoWallUI_loaderhelp.InitLoaderHelper on show and refresh.
/// </summary>
public class PhotoWallUI_ctrl : UIMenuWnd, INeedPhotoLoaderHelp
{
    /// <summary>
    /// The three parts are set in the inspector. The refresh methods below always write the parts'
    /// Mode, style and frame properties before calling their refresh, so those properties must be
    /// set before a part redraws.
    /// </summary>
    [SerializeField]
    PhotoWallUI_wall m_comWall;
    [SerializeField]
    PhotoWallUI_edit m_comEdit;
    [SerializeField]
    PhotoWall_modelCtrl m_wallModelCtrl;

    #region Data
    /// <summary>
    /// eSelf when the shown wall belongs to the local couple, otherwise eOthers. Nearly every
    /// DataProcess method branches on it to choose between m_msgData and m_othersPhotoWallData.
    /// </summary>
    EPhotoWallMode m_mode;
    IPhotoWallStyle m_curStyle;//当前设定的风格
    /// <summary>
    /// Only one style has Trying set at a time, because UpdateStyle_try clears the previous one
    /// before marking the new one.
    /// </summary>
    IPhotoWallStyle m_tryStyle;//尝试风格
    /// <summary>
    /// Read from m_msgData only in self mode, then replaced by each limit reply from the server.
    /// </summary>
    EPhotoWallLimit m_eCurLimit;

    List<IPhotoWallStyle> m_styles;

    /// <summary>
    /// The local couple's wall info from CoupleData. It is read in both modes, because the style
    /// list is always built from its config list.
    /// </summary>
    MsgPhotoWallInfo m_msgData;
    PlayerBase m_player;
    uint m_nPairID;
    WeddingBlessCardInfo m_weddingInfo;
    /// <summary>
    /// Required only in eOthers mode, where it supplies the selected style id and the lists of
    /// opened frames and frames with photos.
    /// </summary>
    GameMSG_S2C_ViewPhotoWallResult m_othersPhotoWallData;
    #endregion

    #region Property
    public override UIFlag UIID { get { return UIFlag.ui_photowall; } }
    public EPhotoWallCtrlState State { get; private set; }
    #endregion

    #region Unity
    /// <summary>
    /// Handlers are registered once for the lifetime of the component, not on each show, so replies
    /// are processed whenever this object is active.
    /// </summary>
    void Start()
    {
        RegisterMsg();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
    #endregion

    #region Overrite Menu
    /// <summary>
    /// The order matters: nothing else runs if InitData fails, and InitDel needs m_mode.
    /// base.OnShowWnd is deferred into the model refresh callback, so the base show only completes
    /// after the wall model reports back.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        GlobalFunc.SetFont(this.gameObject);       

        if (!InitData(wndData))
        {
            CloseWnd();
            return;
        }
        InitDel();

        PhotoWallUI_loaderhelp.InitLoaderHelper(this, m_nPairID);

        RefreshUI_edit_init();
        RefreshUI_wall_init();
        RefreshUI_wallModel_init(()=> {
            base.OnShowWnd(wndData);
        });        
    }

    /// <summary>
    /// Reuses the mode, styles and data from the last InitData. The window data is not read again
    /// and the delegates are not rewired.
    /// </summary>
    public override void OnRefreshWnd()
    {
        PhotoWallUI_loaderhelp.InitLoaderHelper(this, m_nPairID);

        RefreshUI_edit_init();
        RefreshUI_wall_init();
        RefreshUI_wallModel_init(()=>{
            base.OnRefreshWnd();
        });
    }

    /// <summary>
    /// Stops this component's coroutines before uninitialising the model and the edit panel.
    /// </summary>
    public override void OnHideWnd()
    {
        StopAllCoroutines();

        m_wallModelCtrl.RefreshUI_wallModel_uninit();
        RefreshUI_edit_uninit();

        base.OnHideWnd();
    }   
    #endregion

    #region Init
    /// <summary>
    /// Returns false and logs the first failed check. The checks run in order: window data,
    /// PhotoWallWndParam type, wedding info, CoupleData wall info, and in others mode the others'
    /// wall data. Only when all of them pass are the styles built.
    /// </summary>
    bool InitData(WndData wndData)
    {
        bool bRes = false;
        var errDes = string.Empty;
        if (wndData == null || wndData.ExData == null)
        {
            errDes = "data is null";
        }
        else
        {
            var param = wndData.ExData as PhotoWallWndParam;
            if (param == null)
            {
                errDes = "param error " + param;
            }
            else if (param.m_weddingInfo == null)
            {
                errDes = "wedding info is null";
            }
            else
            {                
                m_weddingInfo = param.m_weddingInfo;
                m_othersPhotoWallData = param.m_othersPhotoWallData;
                m_nPairID = m_weddingInfo.m_coupleId;                
                m_msgData = CoupleData.GetPhotoWallInfo();
                if (m_msgData == null)
                {
                    errDes = "photowall config and info is null";
                }
                else
                {
                    bool bValid = true;
                    // Example: a couple id of 7 with CoupleData.m_pairId 7 gives eSelf, so
                    // m_player and the limit come from local data. A couple id of 9 gives eOthers,
                    // which requires m_othersPhotoWallData.
                    m_mode = m_nPairID == CoupleData.m_pairId ? EPhotoWallMode.eSelf : EPhotoWallMode.eOthers;
                    if (m_mode == EPhotoWallMode.eSelf)
                    {
                        m_player = CommonLogicData.MainPlayer;
                        m_eCurLimit = (EPhotoWallLimit)m_msgData.m_curLimit;
                    }
                    else
                    {
                        if (param.m_othersPhotoWallData == null)
                        {
                            errDes = "other's photowall info is null";
                            bValid = false;
                        }
                    }

                    if (bValid)
                    {
                        // Runs after the mode and player are set, because the lock and
                        // unlock-requirement checks read m_mode and, in self mode, m_player.
                        UpdateStyles();                
                        bRes = true;
                    }
                }
            }          
        }

        if (!bRes)
        {
            Debug.LogError("PhotoWall wnd init failed ,err=" + errDes);
        }
        return bRes;
    }

    /// <summary>
    /// Close and frame-click are wired in both modes. The edit delegates are wired only in self
    /// mode, so another couple's wall cannot change limits or styles from here.
    /// </summary>
    void InitDel()
    {
        m_comWall.del_closeWnd = OnDel_close;
        m_wallModelCtrl.OnClick_frame = OnDel_clickFrame;
        if (m_mode == EPhotoWallMode.eSelf)
        {
            m_comEdit.Del_showPanel = OnDel_showEditPanel;
            m_comEdit.Del_chooseLimit = OnDel_chooseLimit;
            m_comEdit.Del_chooseStyle = OnDel_chooseStyle;
            m_comEdit.Del_tryStyle = OnDel_tryStyle;
            m_comEdit.Del_unlockStyle = OnDel_unlockStyle;
        }
    }

    /// <summary>
    /// All four separation and divorce message types route to NotifyBeSeparated, which closes the
    /// window.
    /// </summary>
    void RegisterMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SetPhotoWallJurisdictionResult, OnNetMsg_setLimit);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OpenPhotoWallStyleResult, OnNetMsg_unlockStyle);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SelectPhotoWallStyleResult, OnNetMsg_chooseStyle);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OpenPhotoFrameResult, OnNetMsg_unlockFrame);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncUploadPhoto, OnNetMsg_SyncUploadPhoto);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestSeparateSuc, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestDivorceSuc, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyBeSeparated, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyDivorced, NotifyBeSeparated);
    }
    #endregion

    #region RefreshUI
    /// <summary>
    /// Sets the model's mode and role id before rebuilding its frames for the current style. The
    /// callback runs when the model refresh reports back.
    /// </summary>
    void RefreshUI_wallModel_init(Action callback = null)
    {
        m_wallModelCtrl.RefreshUI_wallModel_init();
        m_wallModelCtrl.Mode = m_mode;
        m_wallModelCtrl.RoleID = m_nPairID;
        RefreshUI_wallModel(m_curStyle,callback);
    }

    /// <summary>
    /// Frames are built for the given style, but lock and photo state are judged against
    /// m_curStyle. A previewed style that is not current therefore never shows frames as having
    /// photos.
    /// </summary>
    void RefreshUI_wallModel(IPhotoWallStyle wallStyle,Action callback = null)
    {
        m_wallModelCtrl.WallStyle = wallStyle;
        m_wallModelCtrl.Frames = UpdateFrames(wallStyle, m_curStyle);
        RefreshUI_wallModel(callback);
    }

    //仅主角适用，刷新单个框
    void RefreshUI_wallModel(IPhotoFrameInfo frameInfo, Action callback = null)
    {
        // A null frame does nothing, and the callback is not invoked.
        if (frameInfo != null)
        {
            m_wallModelCtrl.UpdateFrame = frameInfo;
            RefreshUI_wallModel(callback);
        }        
    }

    void RefreshUI_wallModel(Action callback = null)
    {
        // The loading icon is hidden only when the model reports success, so a failed refresh
        // leaves it showing.
        m_comWall.ShowLoadingIcon(true);
        m_wallModelCtrl.RefreshUI_wallModel((ret) =>
        {
            m_comWall.ShowLoadingIcon(!ret);
            if (callback != null)
            {
                callback();
            }
        });            
    }

    void RefreshUI_wall()
    {
        m_comWall.RefreshUI();
    }

    void RefreshUI_wall_init()
    {
        m_comWall.Mode = m_mode;
        m_comWall.RefreshUI_init();
    }

    void RefreshUI_edit_init()
    {
        m_comEdit.Mode = m_mode;
        m_comEdit.RefreshUI_init();
    }

    void RefreshUI_edit_uninit()
    {
        m_comEdit.RefreshUI_uninit();
    }

    void RefreshUI_edit()
    {
        m_comEdit.RefreshUI_edit();       
    }

    void RefreshUI_limits()
    {
        // Pushes the current limit into the edit panel before it redraws its limit list.
        m_comEdit.SelectedLimit = m_eCurLimit;
        m_comEdit.RefreshUI_limits();
    }

    void RefreshUI_styles()
    {
        // The edit panel highlights m_curStyle as selected and gets the full style list before
        // redrawing.
        m_comEdit.SelectedStyle = m_curStyle;
        m_comEdit.Styles = m_styles;
        m_comEdit.RefreshUI_styles();
    }
    #endregion

    #region Delegate    
    void OnDel_showEditPanel(bool bShow)
    {
        // Closing the panel rebuilds the model with the current style, dropping any preview.
        // Opening it resets the preview to the current style and redraws the edit, limit and style
        // views.
        if(!bShow)
        {   //restore
            RefreshUI_wallModel(m_curStyle);
        }
        else
        {//try
            UpdateStyle_try(m_curStyle);
            RefreshUI_edit();
            RefreshUI_limits();
            RefreshUI_styles();
        }        
    }

    void OnDel_clickFrame(IPhotoFrameInfo frameInfo, bool loading)
    {
        // While the frame is still loading, only a tip is shown and nothing opens.
        if (loading)
        {
            string tips = SystemTips.GetTipsContent(EPhotoWallError.PhotoWall_PhotoIsLoading.ToString());
            TipsBoxMgr.ShowOKTipsBox(tips);
            return;
        }
        
        // In others mode only frames with a photo open the upload window, and locked or empty
        // frames do nothing. In self mode empty frames open it too, and locked frames lead to an
        // unlock prompt.
        if (m_mode == EPhotoWallMode.eOthers)
        {
            if (frameInfo.State == EPhotoFrameState.eHasPhoto)
            {
                OpenPhotoEdit(true, new PhotoWallUploadParam(m_mode, frameInfo, m_nPairID));
            }
        }
        else
        {
            if (frameInfo.State == EPhotoFrameState.eEmpty ||
                frameInfo.State == EPhotoFrameState.eHasPhoto)
            {
                OpenPhotoEdit(true, new PhotoWallUploadParam(m_mode, frameInfo, m_nPairID));
            }
            else if (frameInfo.State == EPhotoFrameState.eLock)
            {
                if (frameInfo.MeetTheNeedsOfUnlock)
                {
                    // The tip arguments start with an empty string followed by the required item
                    // count. Unlocking goes through a yes/no box that passes frameInfo to
                    // OnDel_ok_unlockFrame.
                    var tips = SystemTips.GetTipsContent("PhotoWall_UnlockFrame", new string[] { string.Empty, frameInfo.NeedItem.m_nCount.ToString() });
                    TipsBoxMgr.ShowYesNoTipsBox(tips, SystemTips.GetTipsContent("All_OkYes"), OnDel_ok_unlockFrame, frameInfo);
                }
                else
                {
                    var tips = SystemTips.GetTipsContent("PhotoWall_UnlockFrame_NotMeet", new string[] { string.Empty, frameInfo.NeedItem.m_nCount.ToString() });
                    TipsBoxMgr.ShowOKTipsBox(tips);
                }
            }
        }
    }

    void OnDel_chooseLimit(EPhotoWallLimit newLimit)
    {
        SendMsg_setLimit(newLimit);
    }

    void OnDel_tryStyle(IPhotoWallStyle wallStyle)
    {
        // Both the old and the new preview entries are redrawn so that the old one loses its
        // trying mark, and the model shows the previewed style.
        var oldTryStyle = m_tryStyle;
        UpdateStyle_try(wallStyle);        
        m_comEdit.RefreshUI_style(oldTryStyle);
        m_comEdit.RefreshUI_style(m_tryStyle);
        RefreshUI_wallModel(wallStyle);
    }

    void OnDel_unlockStyle(IPhotoWallStyle wallStyle)
    {
        // Clicking an unlocked style does nothing here.
        if (wallStyle.LockState)
        {
            if (wallStyle.EnoughIntimacyIndex && wallStyle.EnoughMedal)
            {
                var tips = SystemTips.GetTipsContent("PhotoWall_UnlockStyle", new string[] { string.Empty, wallStyle.UnlockNeedItem.m_nCount.ToString() });
                TipsBoxMgr.ShowYesNoTipsBox(tips, SystemTips.GetTipsContent("All_OkYes"), OnDel_ok_unlockStyle, wallStyle);
            }
            else
            {//未达到解锁标准
                // Each requirement is tinted green when met and red when not: color1 for the medal
                // item count and color2 for the intimacy index.
                var color1 = wallStyle.EnoughMedal ? "[00FF00]" : "[FF0000]";
                var color2 = wallStyle.EnoughIntimacyIndex ? "[00FF00]" : "[FF0000]";
                var tips = SystemTips.GetTipsContent("PhotoWall_UnlockStyle_NotMeet", new string[] { string.Empty, color1, wallStyle.UnlockNeedItem.m_nCount.ToString(), color2, wallStyle.IntimacyIndex.ToString() });
                TipsBoxMgr.ShowOKTipsBox(tips);
            }
        }
    }

    void OnDel_chooseStyle(IPhotoWallStyle styleInfo)
    {
        // Only an unlocked style that differs from the current one prompts for a change.
        if (!styleInfo.LockState && styleInfo.ID != m_curStyle.ID)
        {
            var tips = SystemTips.GetTipsContent("PhotoWall_SelecteStyle");
            TipsBoxMgr.ShowYesNoTipsBox(tips, SystemTips.GetTipsContent("All_OkYes"), OnDel_ok_chooseStyle, styleInfo);
        }
    }

    void OnDel_ok_unlockFrame(object obj)
    {
        // The confirmation box hands back the object given to ShowYesNoTipsBox, so the cast
        // matches what OnDel_clickFrame passed.
        var frameInfo = (IPhotoFrameInfo)obj;
        SendMsg_unlockFrame(frameInfo);
    }

    void OnDel_ok_chooseStyle(object obj)
    {
        var styleInfo = (IPhotoWallStyle)obj;
        SendMsg_chooseStyle(styleInfo);        
    }

    void OnDel_ok_unlockStyle(object obj)
    {
        var styleInfo = (IPhotoWallStyle)obj;
        SendMsg_unlockStyle(styleInfo);
    }

    void OnDel_close()
    {
        // Coroutines are stopped before the window is closed through UIMgr.
        StopAllCoroutines();
        CloseWnd();
    }
    #endregion

    #region Action

    void CloseWnd()
    {
        UIMgr.CloseUI(this);
    }

    void OpenPhotoEdit(bool open,object param = null)
    {
        // Opens the upload window synchronously with the given parameter.
        UIMgr.ShowUISync(UIFlag.ui_photowall_upload, param);
    }
    
    void SendMsg_setLimit(EPhotoWallLimit newLimit)
    {
        // Each send is paired with a wait on the matching result type, whose handler is registered
        // in RegisterMsg.
        NetworkMgr.SendMsg(new GameMSG_C2S_SetPhotoWallJurisdiction() { m_nJurisdiction = (byte)newLimit });
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SetPhotoWallJurisdictionResult);
    }

    void SendMsg_chooseStyle(IPhotoWallStyle stylInfo)
    {
        NetworkMgr.SendMsg(new GameMSG_S2C_SelectPhotoWallStyle() { m_nPhotoWallID = stylInfo.ID });
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SelectPhotoWallStyleResult); 
    }

    void SendMsg_unlockStyle(IPhotoWallStyle stylInfo)
    {
        NetworkMgr.SendMsg(new GameMSG_C2S_OpenPhotoWallStyle() { m_nPhotoWallID = stylInfo.ID });
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_OpenPhotoWallStyleResult); 
    }

    void SendMsg_unlockFrame(IPhotoFrameInfo frameInfo)
    {
        // The frame is identified by its style id and its frame ID, which UpdateFrames numbers
        // from 1.
        NetworkMgr.SendMsg(new GameMSG_C2S_OpenPhotoFrame() { m_nPhotoWallID = frameInfo.StyleID, m_nPhotoFrameIndex = frameInfo.ID });
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_OpenPhotoFrameResult);
    }
    #endregion

    #region Net Msg Processor
    void OnNetMsg_SyncUploadPhoto(GameMsgBase msg)
    {
        var netObj = msg as GameMSG_S2C_SyncUploadPhoto;
        // Applies only to successful uploads for the style currently on the model. The frame is
        // marked as having a photo, recorded in m_msgData, and only that frame is redrawn.
        if (netObj != null && netObj.m_result && m_wallModelCtrl.WallStyle.ID == netObj.m_nStyleID)
        {
            var frame = m_wallModelCtrl.GetFrameByID(netObj.m_nFrameID);
            UpdateFrame_upload(frame);
            RefreshUI_wallModel(frame);
        }
    }

    void OnNetMsg_unlockFrame(GameMsgBase msg)
    {
        var netObj = msg as GameMSG_S2C_OpenPhotoFrameResult;
        // A result of 0 means success. The model is updated only if the reply's style is the one
        // on display.
        if (netObj != null && netObj.m_nResult == 0)
        {
            if(m_wallModelCtrl.WallStyle != null && m_wallModelCtrl.WallStyle.ID == netObj.m_nPhotoWallID)
            {
                var frame = m_wallModelCtrl.GetFrameByID(netObj.m_nPhotoFrameIndex);
                UpdateFrame_unlock(frame);
                // Meet flags are recomputed for every frame on the model, because each flag
                // depends on the player's current item count.
                UpdateFrames_meetFlag(m_wallModelCtrl.Frames);
                RefreshUI_wallModel(frame);
            }        
        }
        else
        {
            // A missing message passes 0, and ShowError falls back to the default key when no tip
            // is found for the code.
            var result = netObj != null ? netObj.m_nResult : 0;
            ShowError(result, "PhotoWall_UnlockFrameFailed");
        }
    }

    void OnNetMsg_unlockStyle(GameMsgBase msg)
    {
        var netObj = msg as GameMSG_S2C_OpenPhotoWallStyleResult;
        if (netObj != null && netObj.m_nResult == 0)
        {
            // The style is unlocked in place, and UpdateStyle_unlock then recomputes the unlock
            // requirements of all styles.
            var style = GetWallStyleByID(netObj.m_nPhotoWallID);
            UpdateStyle_unlock(style);
            m_comEdit.RefreshUI_style(style);
        }
        else
        {
            var result = netObj != null ? netObj.m_nResult : 0;
            ShowError(result, "PhotoWall_UnlockStyleFailed");
        }
    }

    void OnNetMsg_chooseStyle(GameMsgBase msg)
    {
        var netObj = msg as GameMSG_S2C_SelectPhotoWallStyleResult;
        if (netObj != null && netObj.m_nResult == 0)
        {
            // On success, stored photos are cleared through PhotoWallLogic before the selection
            // switches to the new style.
            PhotoWallLogic.ClearPhotosOnLoaclAndOnServer();

            var oldWallStyle = m_curStyle;
            var newWallStyle = GetWallStyleByID(netObj.m_nPhotoWallID);
            UpdateStyle_choose(newWallStyle);
            
            // With the edit panel open, only the two style entries are redrawn and the model keeps
            // its preview. Otherwise the model is rebuilt with the new current style.
            if (m_comEdit.IsOpen)
            {
                m_comEdit.RefreshUI_style(m_curStyle);
                m_comEdit.RefreshUI_style(oldWallStyle);
            }
            else
            {
                RefreshUI_wallModel(m_curStyle);
            }            
        }
        else
        {
            var result = netObj != null ? netObj.m_nResult : 0;
            ShowError(result, "PhotoWall_ChangeStyleFailed");
        }
    }

    void OnNetMsg_setLimit(GameMsgBase msg)
    {
        var netObj = msg as GameMSG_S2C_SetPhotoWallJurisdictionResult;
        if (netObj != null)
        {
            // The server's value is taken as the current limit and shown in the limit list.
            m_eCurLimit = (EPhotoWallLimit)netObj.m_nJurisdiction;
            RefreshUI_limits();
        }
        else
        {
            ShowError(0, "PhotoWall_SetLimitFailed");
        }
    }

    /// <summary>
    /// Looks up the EErrorCode_photowall name for the result and uses it as a tip key. Example: a
    /// result with no name in that enum, or a name with no tip text, shows the tip for defualtKey
    /// instead.
    /// </summary>
    void ShowError(int result,string defualtKey)
    {
        var tips = string.Empty;
        var key = Enum.GetName(typeof(EErrorCode_photowall), result);
        if (!string.IsNullOrEmpty(key))
        {
            tips = SystemTips.GetTipsContent(key);
        }
        if (string.IsNullOrEmpty(tips))
        {
            tips = SystemTips.GetTipsContent(defualtKey);
        }
        TipsBoxMgr.ShowOKTipsBox(tips);
    }

    void NotifyBeSeparated(GameMsgBase msg)
    {
        // Any separation or divorce notice closes the window.
        UIMgr.CloseUI(this);
    }
    #endregion

    #region DataProcess
    /// <summary>
    /// 生成风格列表
    /// </summary>
    void UpdateStyles()
    {
        // Builds one PhotoWallStyle per config entry. The entry marked Selected becomes both
        // m_curStyle and m_tryStyle. If no entry matches, both keep whatever they held before.
        var coningifList = m_msgData.m_listWallConfig;
        PhotoWallStyle wallStyle = null;
        m_styles = new List<IPhotoWallStyle>();
        for (int i = 0; i < coningifList.Count; i++)
        {
            var config = coningifList[i];
            wallStyle = new PhotoWallStyle(config);
            UpdateStyle_lockState(wallStyle);
            UpdateStyle_selected(wallStyle);
            UpdateStyle_unlockFlag(config, wallStyle);           
            m_styles.Add(wallStyle);

            if(wallStyle.Selected)
            {//当前风格赋值
                m_curStyle = wallStyle;
                m_tryStyle = m_curStyle;
            }
        }
    }

    void UpdateStyle_lockState(PhotoWallStyle styleData)
    {
        // In self mode a style is locked unless its ID is a key of m_dicUnlockFrame, and a null
        // dictionary locks every style. Another couple's styles are never locked.
        if (m_mode == EPhotoWallMode.eSelf)
        {
            styleData.LockState = m_msgData.m_dicUnlockFrame == null || !m_msgData.m_dicUnlockFrame.ContainsKey(styleData.ID);
        }
        else
        {
            styleData.LockState = false;
        }
    }

    void UpdateStyle_selected(PhotoWallStyle styleData)
    {
        // In self mode the server's current style is both selected and trying. In others mode the
        // selection comes from the viewed couple's data and nothing is trying.
        if (m_mode == EPhotoWallMode.eSelf)
        {
            styleData.Selected = styleData.ID == m_msgData.m_curWallStyleID;
            styleData.Trying = styleData.Selected;
        }
        else
        {
            styleData.Selected = styleData.ID == m_othersPhotoWallData.m_nStyleID;
            styleData.Trying = false;
        }        
    }

    void UpdateStyle_unlockFlag(IPhotoWallStyle styleData)
    {
        // Only self mode looks up the config by ID. Others mode passes the default config, which
        // the two-argument overload does not read in that mode.
        var config = default(PhotoWallConfig);
        if (m_mode == EPhotoWallMode.eSelf)
        {
            config = m_msgData.GetPhotoWallConfigByID(styleData.ID);
        }
        UpdateStyle_unlockFlag(config, styleData);
    }

    //解锁需求状态
    void UpdateStyle_unlockFlag(PhotoWallConfig config, IPhotoWallStyle styleData)
    {
        // The item count is taken for config.m_needMedal's item and compared against
        // UnlockNeedItem.Count. Example: IntimacyIndex 500 against couple intimacy 520 gives
        // EnoughIntimacyIndex true, and a need of 3 with 2 held gives EnoughMedal false.
        if (m_mode == EPhotoWallMode.eSelf)
        {
            var nNum = m_player.RoleItem.GetAllItemTotalCount(config.m_needMedal.m_nItemID);
            var nIntimacyIndex = CoupleData.m_MyCoupleInfo.m_Intimacy;
            styleData.EnoughIntimacyIndex = (styleData.IntimacyIndex <= nIntimacyIndex);
            styleData.EnoughMedal = (styleData.UnlockNeedItem.Count <= nNum);
        }
        else
        {
            styleData.EnoughIntimacyIndex = true;
            styleData.EnoughMedal = true;
        }
    }

    /// <summary>
    /// Frames are numbered from 1 to MaxNum. Example: MaxNum 6 gives frame IDs 1 to 6 for that
    /// style, and a MaxNum of 0 gives an empty list.
    /// </summary>
    List<IPhotoFrameInfo> UpdateFrames(IPhotoWallStyle style,IPhotoWallStyle curStyle)
    {
        var res = new List<IPhotoFrameInfo>();

        PhotoFrameInfo frameInfo = null;
        List<int> unLockFrames = null;
        for (int i = 1; i <= style.MaxNum; i++)
        {
            frameInfo = new PhotoFrameInfo(i, style.ID);
            UpdateFrame_lockState(frameInfo, curStyle, unLockFrames);
            UpdateFrame_meetFlag(frameInfo);

            res.Add(frameInfo);
        }  
             
        return res;
    }

    void UpdateFrame_lockState(IPhotoFrameInfo frameInfo,IPhotoWallStyle curStyle, List<int> unLockFrames = null)
    {
        // In self mode a frame is empty if CoupleData lists it as unlocked for its style and
        // locked otherwise. An unlocked frame becomes eHasPhoto only when its style is the current
        // one and m_listFramesHasPhoto contains it.
        if (m_mode == EPhotoWallMode.eSelf)
        {
            var uploadedFrames = m_msgData.m_listFramesHasPhoto;            
            if (unLockFrames == null)
            {
                unLockFrames = CoupleData.GetUnlockFrame(frameInfo.StyleID);
            }
            frameInfo.State = unLockFrames != null && unLockFrames.Contains(frameInfo.ID) ? EPhotoFrameState.eEmpty : EPhotoFrameState.eLock;
            if (frameInfo.StyleID == curStyle.ID && frameInfo.State == EPhotoFrameState.eEmpty && uploadedFrames != null && uploadedFrames.Contains(frameInfo.ID))
            {//overwrite for up load
                frameInfo.State = EPhotoFrameState.eHasPhoto;
            }
        }
        else
        {
            // For another couple's wall, having a photo takes precedence over being opened. Any
            // frame in neither list is locked.
            if (m_othersPhotoWallData.m_listFramesHasPhoto.Contains(frameInfo.ID))
            {//有图片
                frameInfo.State = EPhotoFrameState.eHasPhoto;
            }
            else if (m_othersPhotoWallData.m_listFramesHasOpen.Contains(frameInfo.ID))
            {//没图片，但是解锁了
                frameInfo.State = EPhotoFrameState.eEmpty;
            }
            else
            {//没解锁
                frameInfo.State = EPhotoFrameState.eLock;
            }
        }
    }

    void UpdateFrame_meetFlag(IPhotoFrameInfo frameInfo)
    {
        if (m_mode == EPhotoWallMode.eSelf)
        {//自己的
            // Unlocked frames always count as meeting the need. A locked frame meets it only if
            // its style config lists a cost for that frame and the player holds at least that many
            // items, so a missing config or cost leaves it false.
            frameInfo.MeetTheNeedsOfUnlock = (frameInfo.State != EPhotoFrameState.eLock);
            if (frameInfo.State == EPhotoFrameState.eLock)
            {
                var config = CoupleData.GetPhotoWallConfigByID(frameInfo.StyleID);
                if (config != null && config.m_dicFrameUnlockCost.ContainsKey(frameInfo.ID))
                {
                    frameInfo.NeedItem = config.m_dicFrameUnlockCost[frameInfo.ID];
                    if (frameInfo.NeedItem != null)
                    {
                        var nNum = m_player.RoleItem.GetAllItemTotalCount(frameInfo.NeedItem.m_nItemID);
                        frameInfo.MeetTheNeedsOfUnlock = nNum >= frameInfo.NeedItem.m_nCount;
                    }                           
                }
            }
        }
        else
        {//别人的
            frameInfo.MeetTheNeedsOfUnlock = true;
        }
    }

    void UpdateStyle_try(IPhotoWallStyle style)
    {
        // Requires m_tryStyle to be set, because the previous preview's mark is cleared first.
        m_tryStyle.Trying = false;
        style.Trying = true;
        m_tryStyle = style;
    }

    void UpdateStyle_unlock(IPhotoWallStyle style)
    {
        // A null style does nothing. Otherwise the unlock requirements of every style are
        // recomputed.
        if (style != null)
        {
            style.LockState = false;
            for (int i = 0; i < m_styles.Count; i++)
            {
                UpdateStyle_unlockFlag(m_styles[i]);
            }
        }        
    }

    void UpdateStyle_choose(IPhotoWallStyle style)
    {
        // Requires m_curStyle to be set, because the old selection is cleared before the new one
        // is marked.
        m_curStyle.Selected = false;
        style.Selected = true;
        m_curStyle = style;
    }    

    void UpdateFrame_unlock(IPhotoFrameInfo framInfo)
    {
        // A null frame is ignored.
        if (framInfo != null)
        {
            framInfo.State = EPhotoFrameState.eEmpty;
        }        
    }

    void UpdateFrame_upload(IPhotoFrameInfo framInfo)
    {
        if (framInfo != null)
        {
            framInfo.State = EPhotoFrameState.eHasPhoto;
            // The kept wall info lists the frame too, so the wall shows its photo when opened again.
            if (!m_msgData.m_listFramesHasPhoto.Contains(framInfo.ID))
            {
                m_msgData.m_listFramesHasPhoto.Add(framInfo.ID);
            }
        }
    }

    void UpdateFrames_meetFlag(List<IPhotoFrameInfo> frames)
    {
        // A null frame list is ignored.
        if (frames != null)
        {
            for (int i = 0; i < frames.Count; i++)
            {
                UpdateFrame_meetFlag(frames[i]);
            }
        }
    }

    IPhotoWallStyle GetWallStyleByID(int id)
    {
        // A linear search by ID that returns null when the list is not built or no style matches.
        var style = default(IPhotoWallStyle);
        if (m_styles != null)
        {
            for (int i = 0; i < m_styles.Count; i++)
            {
                if (m_styles[i].ID == id)
                {
                    style = m_styles[i];
                    break;
                }
            }
        }
        return style;
    }
    #endregion
}
