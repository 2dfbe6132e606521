/*
 * Boots and drives the client from one persistent component. Awake sets up file logging,
 * networking, messenger listeners, coroutine hosts, loaders, settings and optional background
 * downloading, in that order. Start begins loading version data and registers platform callbacks.
 * Update pumps the network every frame and advances many static countdowns by Time.deltaTime.
 * OnDestroy and OnApplicationQuit undo the registrations and release loader caches. The static
 * s_MainLogic reference is valid only between Awake and OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Ress;
using AndroidAssetLoader = PrideLor.Client.Loader.AndroidAssetLoader;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.ClothDecompose;
using PrideLor.Client.Logic.BusinessCard;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// These static auto-properties are process-wide flags that any code can read without an
    /// instance, and they keep their values across scene loads.
    /// </summary>
    public static PrideLor.Client.Common.ProcGuide ProcGuideStep
    {
        get;
        set;
    }

    public static bool FirstEnterWorld
    {
        get;
        set;
    }

    public static bool FirstEnterMall
    {
        get;
        set;
    }

    public static bool UnCreateRoleFlag
    {
        get;
        set;
    }

    /// <summary>
    /// The field initializer runs when the component is constructed, so this value already exists
    /// when Awake logs it.
    /// </summary>
    private string s_CommonValueListener = CommonValueListener.RegistListener;
    private bool hasRecMyDanceGroupData;
    /// <summary>
    /// Seconds accumulated since the last location report; Update resets it to 0 after each report.
    /// </summary>
    private float mUpdateLBSPosInterval;

    private NetReadBuffer m_NetReadBuffer;

    /// <summary>
    /// Points to the live instance: set in Awake, cleared in OnDestroy, and null outside that span.
    /// </summary>
    private static MainLogic s_MainLogic = null;

    private void Awake()
    {
        // Log redirection comes first so that every later message, including the one just below,
        // is written to the file.
        if (SystemSetting.IsLogFile())
        {
            RedirectionLog();
        }

        Debug.Log("--- " + s_CommonValueListener + " ---");

        s_MainLogic = this;
        // Keeps this object, and so its per-frame Update, alive across scene changes.
        GameObject.DontDestroyOnLoad(this.gameObject);

        // 初始化网络
        NetworkMgr.InitNetwork();
        _RegNetMsg();

        // 初始化消息监听器
        AddMessengerListener();
        // The wait UI listens before any request can start a wait.
        gameObject.AddComponent<MsgWaitControl>();

        // 初始化协程
        MainCoroutine.InitMainCoroutine();
        UICoroutine.InitUICoroutine();

        // 初始化GameLoader
        ClientResourcesMgr.InitGameLoader();

       // 初始化游戏配置
        PlayerSetting.InitPlayerSetting(CommonValue.ConfDir);
        AutoChatSetting.InitAutoChatSetting(CommonValue.ConfDir);
        GameSetting.gameSetting.InitGameSetting(this.gameObject, SystemSetting.IsShowFrame(), CommonDef.GAMESETTING_IDLE_VSYNC);

        // 初始化自动下载
        if (SystemSetting.IsWWWDownLoadOpen)
        {
            WWWDownLoader.IgnoreDownLoad = false;
            // The tips box is shown only when the auto-download setting is 0 and the network is
            // not Wi-Fi. For example, setting 0 on mobile data gives true, setting 0 on Wi-Fi
            // gives false, and any nonzero setting gives false.
            if (PlayerSetting.AutoDownLoadNetWorkSetting == 0)
            {
                if (CommonValue.NetWorkType != NetworkType._Wifi)
                {
                    WWWDownLoader.IsShowTipsBox = true;
                }
                else
                {
                    WWWDownLoader.IsShowTipsBox = false;
                }
            }
            else
            {
                WWWDownLoader.IsShowTipsBox = false;
            }
            DownLoadControl.InitDownLoadControl();
            WWWDownLoaderConfig.IsDownLoadOpen = SystemSetting.IsWWWDownLoadOpen;
            // The URL is stored in ServerSetting first, so the downloader is initialised with the
            // same value other code reads.
            ServerSetting.WWWDownLoadUrl = PAutoUpdateLogic.GetResDownLoadURL();
            WWWDownLoader.InitWWWDownLoader(ServerSetting.WWWDownLoadUrl, PAutoUpdateLogic.GetMemorySize());
        }

        // The noticer is initialised before the listeners are attached to PCommonLogic.
        PT_ThirdNoticer.InitThirdNoticer();
        AddThirdListerner();

        // 注册unity依赖逻辑接口
        CommonLogicData.RegisteredUnityLogic(new UnityLogic());
    }

    /// <summary>
    /// Runs after this object's Awake, so networking and settings are already set up when version
    /// loading starts.
    /// </summary>
    void Start()
    {
        Debug.Log("----- Enter Game -----");

        StartCoroutine(LoadVersionData());

        // 微博绑定回调
        PCommonLogic.RegisterMessageCallback(OnMessageSinaWeibo);
        // 官网、iOS平台绑定用户的回调
        if (PCommonLogic.PlatformID == Platform_Type.DDL || PCommonLogic.PlatformID == Platform_Type.IOS)
        {
            // The bind-user callback is registered only on the DDL and IOS platforms; the Weibo
            // callback above is registered on every platform.
            PCommonLogic.RegisterMessageCallback(OnMessageBindUser);
        }
    }

    /// <summary>
    /// Each inner loader is pumped by hand, one MoveNext per frame. Whatever the inner iterator
    /// yields is discarded and replaced by a one-frame wait.
    /// </summary>
    IEnumerator LoadVersionData()
    {
        IEnumerator itor = null;

        itor = AndroidAssetLoader.Load(CommonValue.InBoneWWWDir, "androidasset.bytes");
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The bytes must be read before Release frees the loader. The load-end flag is set only
        // after the config has been parsed.
        PrideLor.Client.Data.AndroidAssetConfig.AndroidAssetConfig.Load(AndroidAssetLoader.Bytes);
        AndroidAssetLoader.Release();
        WWWDownLoaderConfig.AndroidAssetConfigLoadEnd = true;

        // The download config is fetched only when WWW downloading is enabled, matching the
        // download setup in Awake.
        if (SystemSetting.IsWWWDownLoadOpen)
        {
            itor = DownLoadControl.StartDownloadConfig();
            while (itor.MoveNext()) { yield return null; }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Clearing the static reference before removing the listeners leaves no stale instance
        // reachable after destruction.
        s_MainLogic = null;

        RemoveMessengerListener();
    }

    private void RemoveThirdListerner()
    {
        PCommonLogic.RemoveAllMessageCallback();
    }

    /// <summary>
    /// Keeps one previous log. The current DebugLog.txt becomes DebugLog_1.txt, and an older backup
    /// is deleted first because File.Move throws when the destination exists. LogDir is joined to
    /// the file names by plain concatenation, so it must end with a path separator.
    /// </summary>
    private void RedirectionLog()
    {
        if (!System.IO.Directory.Exists(CommonValue.LogDir))
        {
            System.IO.Directory.CreateDirectory(CommonValue.LogDir);
        }
        string file = CommonValue.LogDir + "DebugLog.txt";
        if (System.IO.File.Exists(file))
        {
            string backupFile1 = CommonValue.LogDir + "DebugLog_1.txt";
            // 备份log
            if (System.IO.File.Exists(backupFile1))
            {
                System.IO.File.Delete(backupFile1);
            }
            System.IO.File.Move(file, backupFile1);

            // 再删除原来的log
            System.IO.File.Delete(file);
        }
        XQDebug.InitLogFile(file);
        // From here on, Unity log messages are also passed to XQDebug.HandleLog, which writes into
        // the file opened above.
        Application.RegisterLogCallback(new Application.LogCallback(XQDebug.HandleLog));
    }

    private void AddThirdListerner()
    {
        PCommonLogic.OnPackageDownloaded(OnPackageDownloaded);
        PCommonLogic.GetFeedbackData(GetFeedbackData);
        PCommonLogic.OnMessageLogout(OnMessageLogout);
        // The cancel handler goes through the general message callback list, unlike the three
        // dedicated registrations above it.
        PCommonLogic.RegisterMessageCallback(OnPackageDownloadCanceled);
    }

    private void OnApplicationQuit()
    {
        // UI is destroyed before player data and loader caches are released, so no live UI keeps
        // using assets while they are freed.
        UIMgr.DestoryAllUI();
        DestroyMainPlayerData();
        DestroyExtraData();
        SkinnLoader.releasedefaultSkins();
        ChildSkinLoader.releasedefaultSkins();
        BoneLoader.RelaeseAllBone();
        ModelLoader.ReleaseAllModel();
        ShaderLoader.ReleaseAllShader();
        UIAtlasLoader.ReleaseAllAtlas();
        AnimationLoader.ClearDanceAnimation();
        AnimationLoader.ClearGuideSceneAnimation();
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearWeddingOutSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearWorldSceneAnimation();
        AnimationLoader.ClearStudioGroupAnimation();
        AnimationLoader.ClearStudioSingleAnimation();
        AnimationLoader.ClearRoleCreateAnimation();
        AnimationLoader.ClearHandbookPoseAnimation();
        AnimationLoader.ClearBigMamaSceneAnimation();
        // 释放jni申请的资源
        try
        {
            // AndroidJNI calls can throw. The exception is logged and swallowed so that quitting
            // continues.
            AndroidJNI.DeleteGlobalRef(GlobalValue.s_DBitmapClazz);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    private static Callback m_OnGetInfoCardCb;

    private static PrideLor.Client.Logic.Tips.CallBKNoData m_OnTipsCb;

    private static Callback m_OnPendingCb;
    private static Dictionary<string, int> m_NameValueDict;

    #region 注册Messenger消息监听
    /// <summary>
    /// ON_ITEM_ADD and ON_ITEM_DEL each get two listeners. RemoveMessengerListener must mirror
    /// every registration with the same delegate, or stale listeners stay on the static Messenger.
    /// </summary>
    private void AddMessengerListener()
    {
        Messenger<string>.AddListener("Item_BugReport", OnItem_BugReport);
        Messenger<string, string>.AddListener("AUCTION_BID_NOTICE", OnShowAuctionBidNotice);
        Messenger<string>.AddListener("OnNewRedEnvelopeNotice", NewRedEnvelopeNotice);
        Messenger<uint, byte>.AddListener("SYNC_VEHICLE_PASSENGER_ANIMATION", SyncVehiclePassengerAni);
        Messenger<Callback, Callback>.AddListener("DOWNLOAD_MOBILE_TIPSBOX", OnDownLoadTipBox);

        Messenger<CItemBase>.AddListener("ON_ITEM_ADD", ClothDecomposeData.OnClothAdd);
        Messenger<CItemBase>.AddListener("ON_ITEM_DEL", ClothDecomposeData.OnClothDel);
        Messenger<CItemBase>.AddListener("ON_ITEM_ADD", BusinessCardData.OnItemChange);
        Messenger<CItemBase>.AddListener("ON_ITEM_DEL", BusinessCardData.OnItemChange);
    }

    private void RemoveMessengerListener()
    {
        Messenger<string>.RemoveListener("Item_BugReport", OnItem_BugReport);
        Messenger<string, string>.RemoveListener("AUCTION_BID_NOTICE", OnShowAuctionBidNotice);
        Messenger<string>.RemoveListener("OnNewRedEnvelopeNotice", NewRedEnvelopeNotice);
        Messenger<uint, byte>.RemoveListener("SYNC_VEHICLE_PASSENGER_ANIMATION", SyncVehiclePassengerAni);
        Messenger<Callback, Callback>.RemoveListener("DOWNLOAD_MOBILE_TIPSBOX", OnDownLoadTipBox);

        Messenger<CItemBase>.RemoveListener("ON_ITEM_ADD", ClothDecomposeData.OnClothAdd);
        Messenger<CItemBase>.RemoveListener("ON_ITEM_DEL", ClothDecomposeData.OnClothDel);
        Messenger<CItemBase>.RemoveListener("ON_ITEM_ADD", BusinessCardData.OnItemChange);
        Messenger<CItemBase>.RemoveListener("ON_ITEM_DEL", BusinessCardData.OnItemChange);
    }
    #endregion

    private void Update()
    {
        // Escape is handled only after the required resources are initialised; before that, the
        // key press is ignored.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ClientResourcesMgr.AlreadyInitRequiredRes)
            {
                OnPressEsc();
            }
        }

        // The network is processed every frame before the timers, so messages received this frame
        // can reset values that are then ticked.
        NetworkMgr.ProcessNetwork();

        InstanceBase<UpdateMgr>.Instance.OnUpdate();

        // No clamp is applied here. For example, 0.01 remaining minus a 0.016 frame leaves -0.006,
        // and decrementing then stops.
        if (AllActivityData.m_OnLineTimeInfo.m_CurTimeRemain > 0)
        {
            AllActivityData.m_OnLineTimeInfo.m_CurTimeRemain -= Time.deltaTime;
        }

        // 解散剩余时间
        if (MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime < MyDanceGroupUI_Manage.DISMISS_WAIT_TIME)
        {
            MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime += Time.deltaTime;
        }
        // 可解散剩余时间
        if (MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime < 86400f)
        {
            MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime += Time.deltaTime;
        }


        // 婚宴剩余时间
        if (MyWeddingRoomData.m_WeddingRoomId > 0 && MyWeddingRoomData.m_WeddingTimeRemain > 0)
        {
            MyWeddingRoomData.m_WeddingTimeRemain -= Time.deltaTime;
        }

        // 圣诞分享领取礼包活动倒计时
        if (FestivalData.m_XmasActivityTime > 0)
        {
            FestivalData.m_XmasActivityTime -= Time.deltaTime;
            // Clamped, so 0.01 minus 0.016 becomes 0 rather than negative.
            if (FestivalData.m_XmasActivityTime < 0)
            {
                FestivalData.m_XmasActivityTime = 0;
            }
        }

        AmusementData.OnUpdate(Time.deltaTime);
        // Location is reported only when the LBS function is on and the ShowTransmit setting is
        // present and nonzero. The ContainsKey check prevents a KeyNotFoundException when the
        // setting is absent.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LBS) && PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)PlayerSettingType.ShowTransmit) && PlayerSetting.m_SomePlayerSetting[(byte)PlayerSettingType.ShowTransmit] != 0)
        {
            mUpdateLBSPosInterval += Time.deltaTime;
            if (mUpdateLBSPosInterval > SystemManager.SysMgr.m_nUpdateLBSPosInterval)
            {
                // The leftover is dropped, not carried over. With a 30 s interval, a report fires
                // on the first frame past 30 s and counting restarts from 0.
                mUpdateLBSPosInterval = 0;

                string pos = GetMainPlayerPosition();
                OnUpdateLocation(pos);
            }
        }

        // Clamped to 0 in the same way as the Christmas countdown.
        if (LanternData.m_CrystalCountdown > 0)
        {
            LanternData.m_CrystalCountdown -= Time.deltaTime;
            if (LanternData.m_CrystalCountdown < 0)
            {
                LanternData.m_CrystalCountdown = 0;
            }
        }

        // 刷新道具冷却时间，特卖时间
        PrideLor.Client.Logic.CoolDownData.CoolDownData.Update(Time.deltaTime);
        PrideLor.Client.Logic.Mall.MallSpecialData.UpdateCDTime(Time.deltaTime);
        PrideLor.Client.Logic.CatTreasure.CatTreasureData.UpdateCDTime(Time.deltaTime);
        PrideLor.Client.Logic.CatTreasure.CatTreasureData.UpdateCloseCDTime(Time.deltaTime);
        PrideLor.Client.Logic.Friend.FriendRecommendData.UpdateCDTime(Time.deltaTime);
        //挖奖励
        PrideLor.Client.Logic.Reward.ShowRewardMgr.ShowUI(Time.deltaTime);

        if (PrideLor.Client.Logic.Visitor.VisitorRewardData.NeedTiming)
        {
            PrideLor.Client.Logic.Visitor.VisitorRewardData.UpdateVisitorUserTips(Time.deltaTime);
        }
        if (PrideLor.Client.Logic.OldUserLegalize.OldUserLegalizeData.LegalizeNeedTiming)
        {
            PrideLor.Client.Logic.OldUserLegalize.OldUserLegalizeData.UpdateLegalizeTips(Time.deltaTime);
        }

        // Speech is sent only when the state is Speeching, SendNextSpeech is set and the main
        // player has a RoleItem. The call also passes the result of ItemExistChecking for item
        // 32002.
        if (PrideLor.Client.Logic.Chat.ChatData.CurrentState == AutoSpeechState.Speeching
            && PrideLor.Client.Logic.Chat.ChatData.SendNextSpeech)
        {
            // 角色已经创建完毕
            if (CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleItem != null)
            {
                PrideLor.Client.Logic.Chat.ChatData.SendAutoSpeech(Time.deltaTime, PrideLor.Client.Logic.CommonLogic.ItemExistChecking(32002u));
            }
        }
        else if (PrideLor.Client.Logic.Chat.ChatData.CurrentState == AutoSpeechState.Pause)
        {
            // 自动发言暂停时，需要累计经验值
            PrideLor.Client.Logic.Chat.ChatData.AccumlateAutoSpeech(Time.deltaTime);
        }
        PrideLor.Client.Logic.Experience.ExperienceData.OnUpdate(Time.deltaTime);

        //仪式状态倒计时
        DanceGroupCeremonyData.UpdateCDTime(Time.deltaTime);

        // 魔阵私聊CD
        PrideLor.Client.Logic.MagicArray.MagicArrayData.UpdateCDTime(Time.deltaTime);

        // Big-mama chats are sent only while the player belongs to a dance group.
        if (MyDanceGroupData.HasDanceGroup)
        {
            //大妈自定义
            DanceGroupBigMamaData.SendBigMamaOpenChat(Time.deltaTime);
            DanceGroupBigMamaData.SendBigMamaSucChat(Time.deltaTime);
        }

        PrideLor.Client.Logic.CatWalk.CatWalkData.UpdateCatWalk();

        //称号
        PrideLor.Client.Logic.Title.TitleData.OnUpdate(Time.deltaTime);

        //双重保护
        if (PrideLor.Client.Logic.MiShu.PushFuncData.IsNewProtect)
        {
            PrideLor.Client.Logic.MiShu.PushFuncData.UpdateShowTips(Time.deltaTime);
        }
    }

    private void ReconnectLogin()
    {
        // 销毁登陆UI
        GameObject loginUI = GameObject.Find("LoginUI");
        // GameObject.Find sees only active objects. The UI is deactivated before Destroy because
        // Destroy is deferred to the end of the frame, and this keeps the old UI from overlapping
        // the new one.
        if (loginUI != null)
        {
            loginUI.SetActive(false);
            GameObject.Destroy(loginUI);
        }

        PrideLor.Client.Logic.Prefab.DynamicPrefabMgr.Instance.LoginUI.ShowLoginUI();
    }

    /// <summary>
    /// Prepare登陆：显示登陆UI或第三方登陆
    /// </summary>
    public static IEnumerator PrepareLogin()
    {
        // The switching screen is shown first and hidden at the end in both branches, covering all
        // the loading in between.
        IEnumerator itor = SwitchingControl.ShowSwitching(true, 100);

        while (itor.MoveNext())
        {
            yield return null;
        }

        // The Internal platform tears down all UI, reloads UI and common resources, then shows its
        // own login. Other platforms get a fresh UI_ThirdLogin object hosting ThirdLoginControl,
        // replacing any existing one.
        if (PCommonLogic.PlatformID == Platform_Type.Internal)
        {
            //先销毁，然后预加载后面最可能出现的UI
            itor = UIMgr.DestoryAllUIAsync();
            while (itor.MoveNext()) { yield return null; }

            itor = ClientResourcesMgr.LoadUIResource();
            while (itor.MoveNext()) { yield return null; }

            itor = ClientResourcesMgr.LoadCommonUI();
            while (itor.MoveNext()) { yield return null; }


            itor = UIMgr.ShowUIAsync(UIFlag.ui_ownlogin, null);
            while (itor.MoveNext()) { yield return null; }
        }
        else
        {

            GameObject thirdUI = GameObject.Find("UI_ThirdLogin");
            if (thirdUI != null)
            {
                GameObject.Destroy(thirdUI);
            }
            GameObject go = new GameObject();
            go.name = "UI_ThirdLogin";
            go.AddComponent<ThirdLoginControl>();
        }

        SwitchingControl.HideSwitching();
    }

    /// <summary>
    /// 截图用于分享
    /// </summary>
    public static void SharePhoto(string filePath, string shareContent, string platform, string shareuiFlag)
    {
        // An empty path returns early, before ExData is consumed, so the pending extra data stays
        // for the next share.
        if (string.IsNullOrEmpty(filePath))
        {
            Debug.LogWarning("Share other photo path is null.Please check it.");
            return;
        }

        // Appends "&" plus the pending ExData, then clears ExData so it is sent once. For example,
        // flag "photo" with ExData "abc" gives "photo&abc", and an empty ExData gives "photo&".
        shareuiFlag += "&";
        shareuiFlag += PrideLor.Client.Logic.Share.ShareData.ExData;
        PrideLor.Client.Logic.Share.ShareData.ExData = string.Empty;

        PShareLogic.Share2MicroBlog(filePath, shareContent, platform, shareuiFlag);
    }

    /// <summary>
    /// 截图用于微信朋友圈分享
    /// </summary>
    public static void SharePhotoToWeixin(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            Debug.LogWarning("Share weixin photo path is null.Please check it.");
            return;
        }

        PShareLogic.Share2WeChat(filePath);
    }

    /// <summary>
    /// Bridges the DOWNLOAD_MOBILE_TIPSBOX message to a NetDownLoad yes/no box, passing both
    /// callbacks through unchanged.
    /// </summary>
    private void OnDownLoadTipBox(Callback funOK, Callback funNO)
    {
        GameExitControl.ShowYesNoBox(GameExitBoxType.NetDownLoad, funOK, funNO);
    }
}
