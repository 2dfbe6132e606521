/*
 * Runs the room's song-selection window. The child lists and the level checkboxes edit a pending
 * choice of scene, mode, level and song, held in the mTemp fields. A recorded choice, held in the
 * m fields, is what gets compared with RoomData. On show, a coroutine seeds the scene list, the
 * mode list and the level checkboxes from RoomData. It waits until the pending fields match the
 * room, then fills the brief panel and the song grid. Confirming sends a change request only when
 * the recorded choice differs from the room's, and the server's success message closes the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Data.Model;
using PrideLor.Client.Data.Scene;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using static PrideLor.Client.Data.StaticData;

public class MusicChooseUI_Control : UIWnd
{
    public override UIFlag UIID { get { return UIFlag.ui_musicchoose; } }

    public Camera MainCamera { get { return m_MainCamera; } }

    [SerializeField]
    private MusicChooseUI_Briefing m_Brief;
    [SerializeField]
    private MusicChooseUI_ModeList m_ModeList;
    [SerializeField]
    private MusicChooseUI_SceneList m_SceneList;
    [SerializeField]
    private MusicChooseUI_SongGrid m_SongList;

    // 难度选择
    [SerializeField]
    private UICheckboxExtern m_EasyLevel;
    [SerializeField]
    private UICheckboxExtern m_NormalLevel;
    [SerializeField]
    private UICheckboxExtern m_HardLevel;

    // 新手引导处理
    // 指引舞种
    [SerializeField]
    private Transform m_NewGuideModeDock = null;
    [SerializeField]
    private Transform m_NewGuideConfirmDock = null;// dock point
    [SerializeField]
    private Transform m_NewGuideConfirmTL = null;// top left
    [SerializeField]
    private Transform m_NewGuideConfirmBR = null;// bottom right
    [SerializeField]
    private Vector3 m_GuideModeLeft = Vector3.zero;
    [SerializeField]
    private Vector3 m_GuideModeRight = Vector3.zero;

    // 相机组件
    [SerializeField]
    private Camera m_MainCamera = null;

    [SerializeField]
    private TweenPosition m_GuideChooseMode = null;

    // 超级大扭摆
    [SerializeField]
    private UICheckboxExtern m_SuperCheck;

    /// <summary>
    /// RefreshSongs sets this when the grid is rebuilt for a mode or level that differs from the
    /// recorded one. The next OnSongClick clears it and skips recording, so that click only changes
    /// the pending song.
    /// </summary>
    private bool mDefualtChoose = false;

    // 选项数据
    int mSongID = 0;
    /// <summary>
    /// Recorded choice. OnClickConfirmBtn, OnSongClick and ResetSelectedItem overwrite it, and it
    /// is compared with RoomData before a request is sent.
    /// </summary>
    int mSceneID = 0;
    SongMode mSongMode = SongMode.None;
    SongLevel mSongLevel = SongLevel.None;

    /// <summary>
    /// Pending choice, written by the selection callbacks. mTempSong and mTempMode are public,
    /// while the other two are private.
    /// </summary>
    public int mTempSong = 0;
    int mTempScene = 0;
    public SongMode mTempMode = SongMode.None;
    SongLevel mTempLevel = SongLevel.None;

    /// <summary>
    /// Stays false while ResetSelectedItem is seeding. Until then RefreshSongs only updates the
    /// brief text and leaves the song grid alone.
    /// </summary>
    bool mRefreshReady = false;

    /// <summary>
    /// OnSuperChecked ignores its first call and only sets this flag. Later calls rebuild the mode
    /// list.
    /// </summary>
    private bool m_BoInit = false;

    void Start()
    {
        // The server's confirmation of the change request is what closes the window after a
        // confirm that sent a message.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMusicInfoSuc, OnChangeMusicInfoSuc);
    }

    public override void OnShowWnd(WndData wndData)
    {
        // The super checkbox is synced with the room's mode before the mode list is rebuilt for
        // Base or Super.
        m_SuperCheck.CheckedWithoutSendMsg = RoomData.IsSuperMode();
        MainCoroutine.mainCoroutine.StartCoroutine(ResetSelectedItem());
    }

    public override void OnHideWnd()
    {
        // Every MusicChooseUI_ModeItem listens for this message, and false makes each one hide its
        // icon.
        Messenger<bool>.Broadcast("UI_MusicChoose_LoadModeAtlas", false);
        ReleaseModeAtlas();
        m_SceneList.ReleaseSceneList();

        base.OnHideWnd();
    }

    void CloseMusicChoose()
    {
        UIMgr.CloseUI(this);
    }

    void OnChangeMusicInfoSuc(GameMsgBase msg)
    {
        CloseMusicChoose();
    }

    void OnClickCloseBtn()
    {
        // Closing discards pending edits. Reverting the mode list clears its docked mode, so the
        // next MoveToMode always scrolls.
        m_SceneList.RevertSceneList();
        m_ModeList.RevertModeList();
        CloseMusicChoose();
    }

    void OnClickConfirmBtn()
    {
        // 记录选项
        mSongID = mTempSong;
        mSceneID = mTempScene;
        mSongMode = mTempMode;
        mSongLevel = mTempLevel;

        // If nothing differs from the room, the window just closes and no message is sent. For
        // example, if only the pending level changed from Normal to Hard, this branch runs.
        if (RoomData.ChoosedScene != mSceneID ||
            RoomData.ChoosedSongID != mSongID ||
            RoomData.ChoosedSongMode != mSongMode ||
            RoomData.ChoosedSongLevel != mSongLevel)
        {
            if (mSongMode == SongMode.None)
            {
                m_SuperCheck.CheckedInstantly = false;
            }

            // 选歌前下载资源包提示
            bool boIsFreshMusicOrScene = false;

            CMusicInfo songInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID((ushort)mSongID);
            if (songInfo != null)
            {
                if (!songInfo.m_bIsNew && CommonValue.s_PackageType == Package_Type.New)
                {
                    boIsFreshMusicOrScene = true;
                }
            }

            CSceneInfo sceneInfo = SceneDataMgr.GetSceneByID((byte)mSceneID);
            if (sceneInfo != null)
            {
                if (!sceneInfo.m_bIsFresher && CommonValue.s_PackageType == Package_Type.New)
                {
                    boIsFreshMusicOrScene = true;
                }
            }

            // When either the song or the scene needs the package, the download tip is shown and
            // nothing is sent. The recorded fields already hold the new choice at this point.
            if (boIsFreshMusicOrScene)
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, CommonValue.PackageSize }), OnDownPackageCallBk, null);
                return;
            }

            // Fields are narrowed here: scene, mode, level and room type to byte, and the song id
            // to short.
            NetworkMgr.SendMsg(new GameMsg_C2S_ChangeMusicInfo()
            {
                m_nScene = (byte)mSceneID,
                m_nMusic = (short)mSongID,
                m_nMode = (byte)mSongMode,
                m_nLevel = (byte)mSongLevel,
                m_nRoomType = (byte)RoomData.RoomType,
            });
        }
        else
        {
            CloseMusicChoose();
        }
    }

    private void OnSuperChecked(bool ischeck)
    {
        if (m_BoInit)
        {
            // 存 超级大扭扭/基础大扭扭数据源
            if (ischeck == true)
            {
                // Rebuilds the grid from the Super or Base mode list. The pending mode is then
                // re-docked through CommonFunc.GetSongMode, and the new items are told to load
                // their icons.
                m_ModeList.AddUpdateMode(SongModeType.Super);
            }
            else
            {
                m_ModeList.AddUpdateMode(SongModeType.Base);
            }
            // 重新刷新整个面板
            m_ModeList.RevertModeList();
            m_ModeList.SelectMode(CommonFunc.GetSongMode(mTempMode));

            Messenger<bool>.Broadcast("UI_MusicChoose_LoadModeAtlas", true);
        }
        m_BoInit = true;
    }

    private void OnDownPackageCallBk()
    {
        PAutoUpdateLogic.DownloadPackage();
    }

    private void OnChooseEasy(bool bChecked)
    {
        // Checkbox callbacks fire on both check and uncheck, and only the checked box changes the
        // pending level. The same applies to the Normal and Hard handlers.
        if (bChecked == true)
        {
            mTempLevel = SongLevel.Easy;
            RefreshSongs(true);
        }
    }

    private void OnChooseNormal(bool bChecked)
    {
        if (bChecked == true)
        {
            mTempLevel = SongLevel.Normal;
            RefreshSongs(true);
        }
    }

    private void OnChooseHard(bool bChecked)
    {
        if (bChecked == true)
        {
            mTempLevel = SongLevel.Hard;
            RefreshSongs(true);
        }
    }

    void OnSceneChange(GameObject obj)
    {
        MusicChooseUI_SceneItem sceneItem = obj.GetComponent<MusicChooseUI_SceneItem>();
        if (sceneItem != null)
        {
            // Reselecting the current scene does nothing. For a scene whose m_bIsFresher is false,
            // while the package type is New, the download tip is shown but the selection is still
            // kept.
            if (mTempScene != sceneItem.SceneID)
            {
                mTempScene = sceneItem.SceneID;
                m_Brief.UpdateScene(sceneItem.SceneName);
                m_SceneList.CheckScene(sceneItem.SceneID);

                // 选定场景前下载资源包提示
                CSceneInfo sceneInfo = SceneDataMgr.GetSceneByID((byte)sceneItem.SceneID);
                if (sceneInfo != null)
                {
                    if (!sceneInfo.m_bIsFresher && CommonValue.s_PackageType == Package_Type.New)
                    {
                        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, CommonValue.PackageSize }), OnDownPackageCallBk, null);
                    }
                }
            }
        }
    }

    void OnModeChange(GameObject obj)
    {
        MusicChooseUI_ModeItem modeItem = obj.GetComponent<MusicChooseUI_ModeItem>();
        if (modeItem != null)
        {
            // A change of mode rebuilds the song grid. The super checkbox is shown only for modes
            // that HasSuperMode accepts.
            if (mTempMode != modeItem.Mode)
            {
                mTempMode = modeItem.Mode;
                m_Brief.UpdateMode(modeItem.ModeName);
                m_ModeList.CheckMode(modeItem.Mode);
                RefreshSongs(true);

                HideSuper(modeItem.Mode);
            }
        }
    }

    void OnSongClick(GameObject obj)
    {
        if(obj!=null)
        {
            MusicChooseUI_SongItem songItem = obj.GetComponent<MusicChooseUI_SongItem>();
            if (songItem != null)
            {
                mTempSong = songItem.ID;
                m_Brief.UpdateSong(songItem.Song);

                // The first click after a rebuild for a different mode or level updates only the
                // pending song and the brief.
                if (mDefualtChoose==true)
                {
                    mDefualtChoose = false;
                }
                else
                {
                    // 记录选项
                    mSongID = mTempSong;
                    mSongMode = mTempMode;
                    mSongLevel = mTempLevel;
                }

                // 选歌前下载资源包提示
                CMusicInfo songInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID((ushort)mSongID);
                if (songInfo != null)
                {
                    if (!songInfo.m_bIsNew && CommonValue.s_PackageType == Package_Type.New)
                    {
                        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, CommonValue.PackageSize }), OnDownPackageCallBk, null);
                        return;
                    }
                }
            }
        }
    }

    void ReleaseModeAtlas()
    {
    }

    IEnumerator ResetSelectedItem()
    {
        mDefualtChoose = false;
        mRefreshReady = false;

        // Selecting the room's scene, mode and level here is what leads the pending fields to
        // match RoomData, which the loop below waits for.
        m_SceneList.ResetSceneList();
        m_SceneList.SelectScene(RoomData.ChoosedScene);

        // 刷新MusicChooseUI_ModeList
        SongModeType songModeType = RoomData.IsSuperMode() ? SongModeType.Super : SongModeType.Base;
        m_ModeList.AddUpdateMode(songModeType);
        m_ModeList.SelectMode(RoomData.ChoosedSongMode);
        SelevtLevel(RoomData.ChoosedSongLevel);

        m_GuideChooseMode.gameObject.SetActive(false);

        Messenger<bool>.Broadcast("UI_MusicChoose_LoadModeAtlas", true);

        // 等待场景/模式加载完成
        SongLevel expectedLevel = (RoomData.ChoosedSongLevel == SongLevel.Easy || RoomData.ChoosedSongLevel == SongLevel.Normal) ? RoomData.ChoosedSongLevel : SongLevel.Hard;
        // Waits one frame per pass with no limit until the pending scene, mode and level match.
        while (RoomData.ChoosedScene != mTempScene ||
            RoomData.ChoosedSongMode != mTempMode ||
            expectedLevel != mTempLevel)
        {
            yield return null;
        }

        mRefreshReady = true;

        // 记录选项
        mSceneID = RoomData.ChoosedScene;
        mSongID = RoomData.ChoosedSongID;
        mSongMode = RoomData.ChoosedSongMode;
        // The recorded level takes the room's raw value. If it is None while the pending level is
        // Hard, RefreshSongs below sees a mismatch and sets mDefualtChoose.
        mSongLevel = RoomData.ChoosedSongLevel;
        mTempSong = mSongID;

        // 刷新显示和歌曲列表
        CMusicInfo musicInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID((ushort)mSongID);
        if (musicInfo != null)
        {
            m_Brief.UpdateSong(musicInfo.m_strMusicName);
        }
        else
        {
            // If no music info exists for the id, the Room_Random tip text is shown in place of a
            // song name.
            m_Brief.UpdateSong(SystemTips.GetTipsContent("Room_Random"));
        }

        CSceneInfo tempSceneInfo = SceneDataMgr.GetSceneByID((byte)mSceneID);
        if (tempSceneInfo != null)
        {
            m_Brief.UpdateScene(tempSceneInfo.m_strSceneName);
        }

        CModelInfo tempModeInfo = ModelDataMgr.GetModelByID((byte)mSongMode);
        if (tempModeInfo != null)
        {
            m_Brief.UpdateMode(tempModeInfo.m_strModelName);
        }

        RefreshSongs(false);

        // The window is marked ready only after the brief and the grid have been filled.
        ReadyShow = true;
    }

    /// <summary>
    /// Any level other than Easy or Normal, None included, checks the Hard box.
    /// </summary>
    private void SelevtLevel(SongLevel level)
    {
        if (level == SongLevel.Easy)
        {
            m_EasyLevel.CheckedInstantly = true;
        }
        else if (level == SongLevel.Normal)
        {
            m_NormalLevel.CheckedInstantly = true;
        }
        else
        {
            m_HardLevel.CheckedInstantly = true;
        }
    }

    /// <summary>
    /// When showLoading is true, the loading indicator is shown and hidden around synchronous work
    /// within the same call.
    /// </summary>
    void RefreshSongs(bool showLoading)
    {
        if (showLoading)
        {
            LoadingMgr.ShowLoading(true);
        }

        if (mRefreshReady == true)
        {
            // Both branches rebuild the grid the same way. The only difference is mDefualtChoose,
            // which is set when the pending mode or level differs from the recorded one.
            if (mSongMode == mTempMode && mSongLevel == mTempLevel)
            {
                mDefualtChoose = false;
                m_SongList.ResetSongList(mTempSong, mTempMode, mTempLevel);
            }
            else
            {
                mDefualtChoose = true;
                m_SongList.ResetSongList(mTempSong, mTempMode, mTempLevel);
            }
        }

        // 显示歌曲名称
        CMusicInfo musicInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID((ushort)mTempSong);
        if (musicInfo != null)
        {
            m_Brief.UpdateSong(musicInfo.m_strMusicName);
        }
        else
        {
            m_Brief.UpdateSong(SystemTips.GetTipsContent("Room_Random"));
        }

        if (showLoading)
        {
            LoadingMgr.ShowLoading(false);
        }
    }

    void HideSuper(SongMode songMode)
    {
        UIUtils.SetActive<UICheckboxExtern>(m_SuperCheck, HasSuperMode(songMode));
    }

    // 是否有扭扭舞模式
    bool HasSuperMode(SongMode songMode)
    {
        // None, HeartBeat and Rhythm have no super variant, and every other mode does.
        bool bHaveSuperMode = false;
        if (songMode != SongMode.None &&
            songMode != SongMode.HeartBeat &&
            songMode != SongMode.Rhythm)
        {
            bHaveSuperMode = true;
        }

        return bHaveSuperMode;
    }
}
