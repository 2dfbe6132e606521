/*
 * Runs the login screen. Start hides the main UI until version tips and a switching overlay
 * finish, then sets the camera depth by platform and subscribes to messenger events. StartReady
 * then loads required resources, agreement data and the poster before it shows the tap prompt and
 * reads the server list. The server list is parsed from a JSON string into CParserServerInfo, and
 * the chosen server's endpoints are copied into ServerSetting and ThirdData. A tap runs
 * StartLogin, which picks its branch from m_CurServer, m_FirstShowThird and m_ThirdLoginSuc;
 * OnLoginEnd sets the last of these when the "Third_LoginSuc" message arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Network;
using PrideLor.Client.Common.Json;
 using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.ExtraRes;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;

public class LoginUI_Control : MonoBehaviour
{
    #region 变量
		
    [SerializeField] UITexture m_Poster;			                //登陆海报
    [SerializeField] GameObject m_ClickTips;		                //点击屏幕
    [SerializeField] BoxCollider m_Collider;		                //点击屏幕collider
    [SerializeField] Camera m_LoginCamera;                          //登陆摄像机
    [SerializeField] UILabel m_LabelServerName;                     //当前服务器
    [SerializeField] UILabel m_LabelVersion;                        //游戏版本
    [SerializeField] ServerInfoCtrl m_ServerInfoCtrl;               //服务器选择ui
    [SerializeField] UIImageButton m_BtnChooseServer;               //服务器选择ui按钮
    [SerializeField] BoxCollider[] m_TencentCollider;               //腾讯三方collider
    [SerializeField] GameObject m_Loading;                          //right loading
    [SerializeField] GameObject m_MainLoginUI;                      //三方账号UI
    /// <summary>
    /// Set by OnLoginEnd and cleared when the player switches to a different third-party platform;
    /// while true, a tap goes straight to "Third_LoginGame".
    /// </summary>
    bool m_ThirdLoginSuc = false;                                   //是否成功获取三方账号id
    CParserServerInfo m_ServerInfo;
    CParserServerInfo.ServerInfo m_CurServer;
    /// <summary>
    /// Time.time after which another third-party login request is allowed, in seconds.
    /// </summary>
    float m_NextClickTime = 0.0f;                                   //避免短时内反复登陆
    bool m_isWaitUserAgreementLogin = false;                        //同意协议后是否继续登录
    /// <summary>
    /// Set only after all three listeners in Start are added, so OnDestroy removes them only if
    /// they were registered.
    /// </summary>
    bool m_AddMessageListener = false;                              //是否已注册消息
    string m_strPoster = "splash";                                  //可以选择多个海报
    /// <summary>
    /// True until the first tap, which starts the LoginUI coroutine instead of broadcasting
    /// "Show_ThirdLogin".
    /// </summary>
    private bool m_FirstShowThird = true;                           //某些渠道第一次直接进游戏      
    /// <summary>
    /// Throttle window in seconds added to Time.time after a request.
    /// </summary>
    const float m_ForbidTime = 1.0f;                                //不能太频繁登录

    #endregion

    //============================================================================
    #region unity默认接口

    /**
    *@brief: 脚本初始化函数
    **/
    void Awake()
    {
        name = "LoginUI";
        m_Loading.SetActive(false);
        HideUseAgreement();
    }

    /**
    *@brief: 脚本开始函数
    **/
    IEnumerator Start()
    {
        // Kept hidden until the version tip has loaded.
        m_MainLoginUI.SetActive(false);

        // Nested enumerators are stepped by hand, one MoveNext per frame, so Start continues only
        // after each one finishes; any value they yield, such as a wait object, is ignored and
        // costs just one frame.
        IEnumerator itor = ClientResourcesMgr.LoadVersionTip();
        while (itor.MoveNext())
        {
            yield return null;
        }
        m_MainLoginUI.SetActive(true);
        itor = SwitchingControl.ShowSwitching(true, 40);
        while (itor.MoveNext())
        {
            yield return null;
        }


        if (PCommonLogic.PlatformID == Platform_Type.Internal)
        {
            //登陆摄像机层级提前
            m_LoginCamera.depth = 98f;
        }
        else
        {
            //登陆摄像机层级被第三方挤走
            m_LoginCamera.depth = 80f;
        }

        GlobalFunc.SetFont(gameObject);

        // These three registrations are paired with the removals in OnDestroy.
        Messenger<bool>.AddListener("Game_LoadResEnd", OnShowLoginBtn);
        Messenger.AddListener("Third_LoginSuc", OnLoginEnd);
        Messenger.AddListener("StartLoadStage", ReleaseTexture);
        m_AddMessageListener = true;

        // Stays hidden until SetCurServer selects a server.
        m_BtnChooseServer.gameObject.SetActive(false);

        UpdateCheckState();

        itor = StartReady();
        while (itor.MoveNext()) { yield return null; }

        //加载扩展
        if (SystemSetting.IsExtraDownLoadOpened() && PlayerSetting.ParsingExtra)
        {
            // Runs only when extra downloads are enabled and the player setting allows parsing,
            // while the switching overlay is still shown.
            itor = ExtraResLogic.Instance.ParseExtraVer();
            while (itor.MoveNext()) { yield return null; }
        }

        // The overlay is hidden only after all loading above has finished.
        SwitchingControl.HideSwitching();
    }

    void OnHelpClickEvent()
    {
        // Calls getShowChooseOptions on the current Android activity through JNI; the using blocks
        // dispose both Java references.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("getShowChooseOptions");
            }
        }
    }

    /**
    *@brief: 登录界面准备工作完成
    **/
    IEnumerator StartReady()
    {
        // Prompt and tap collider are off while resources load, so no tap can start a login before
        // server info exists.
        OnShowLoginBtn(false);

        IEnumerator itor = ClientResourcesMgr.LoadRequiredResource();
        while (itor.MoveNext()) { yield return null; }
        
        itor = LoadAgreementData();
        while (itor.MoveNext()) { yield return null; }
        
        itor = PreparePoster();
        while (itor.MoveNext()) { yield return null; }

        OnShowLoginBtn(true);

        InitServerInfo();

        //如果没有同意过协议则显示
        if (!PValueLogic.AcceptArgeement)
        {
            ShowUserAgreement();
        }
    }

    /**
    *@brief: 加载海报(加载或者使用本地)
    **/
    IEnumerator PreparePoster()
    {
        // Hidden first, and it stays hidden when no texture is found.
        m_Poster.gameObject.SetActive(false);

        //等待版本资源配置信息准备就绪
        while (!WWWDownLoaderConfig.IsVersionConfigInfoReady)
        {
            yield return null;
        }
        IEnumerator itor = ExtraLoader.LoadExtraTextureSync(m_strPoster);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // A null result leaves the screen without a poster; this is not treated as an error.
        Texture gtTex = ExtraLoader.GetExtraTexture(m_strPoster);
        if (gtTex != null)
        {
            m_Poster.mainTexture = gtTex;
            m_Poster.gameObject.SetActive(true);
        }
        
    }

    /**
    *@brief: 点击开始
    **/
    void OnClickStart()
    {
        StartLogin();
    }

    void StartLogin()
    {
        // When the current server's state is 1, its description is shown in a yes box and no
        // connection or login is attempted.
        if (m_CurServer != null && m_CurServer.m_ServerState == 1)
        {
            GameExitControl.ShowYesBox(m_CurServer.m_ServerDes, null);
        }
        else
        {
            // Reconnects on every allowed tap before any login branch runs.
            NetworkMgr.ReConnectNet();
            if (!m_ThirdLoginSuc)
            {
                //第一次不能直接登录
                if (m_FirstShowThird)
                {
                    if (PCommonLogic.PlatformID == Platform_Type.Internal)
                    {
                        OnShowLoginBtn(false);
                    }                    
                    // Runs on the shared MainCoroutine runner because LoginUI may deactivate this
                    // GameObject, and Unity stops coroutines on an inactive object.
                    MainCoroutine.mainCoroutine.StartCoroutine(LoginUI());
                    m_FirstShowThird = false;
                    // Starts the throttle window; only the later platform-specific branch reads
                    // it.
                    m_NextClickTime = Time.time + m_ForbidTime;
                 }
                 else
                 {
                    if (PCommonLogic.PlatformID == Platform_Type.YOUKU)
                    {
                        // Example: a first request at 10.0 sets 11.0, so a tap at 10.5 is ignored,
                        // and a tap at 11.2 broadcasts and moves the limit to 12.2.
                        if (m_NextClickTime < Time.time)
                         {
                             //优酷需要快速登录，但是点太频繁请求太多，游戏客服成为瓶颈，所以疏通一下
                            Messenger.Broadcast("Show_ThirdLogin");
                             m_NextClickTime = Time.time + m_ForbidTime;
                         }
                    }
                    else
                    {
                        Messenger.Broadcast("Show_ThirdLogin");
                    }
                 }
             }
             else
             {
                 // Third-party login has already succeeded, so the game login is requested and the
                 // prompt hidden to block repeat taps.
                 Messenger.Broadcast("Third_LoginGame");
                 OnShowLoginBtn(false);
             }
        }
    }

    /**
	*@brief: 登录游戏
	**/
	IEnumerator LoginUI()
    {
        // Taps are blocked while MainLogic.PrepareLogin runs.
        SetBtnCollider(false);

        if(PCommonLogic.PlatformID == Platform_Type.Internal)
        {
            // On the internal platform this object is deactivated and a separate loading indicator
            // takes its place.
            m_Loading.SetActive(true); //加载过程中显示right loading
            gameObject.SetActive(false);
        }
        
		IEnumerator itor = MainLogic.PrepareLogin();
		while(itor.MoveNext())
		{
			yield return null;
		}

        // Colliders come back only for non-internal platforms, where the screen stays up for the
        // third-party step.
        if (PCommonLogic.PlatformID != Platform_Type.Internal)
        {
            SetBtnCollider(true);
        }
    }

    /// <summary>
    /// The tap-screen collider follows the argument, while the platform button colliders are
    /// disabled in both cases.
    /// </summary>
    void SetBtnCollider(bool active)
    {
        
        m_Collider.enabled = active;

        for (int i = 0; i < m_TencentCollider.Length; i++)
        {
            m_TencentCollider[i].enabled = false;
        }
        
    }

    /**
    *@brief: 清理
    **/
    void OnDestroy()
    {
        // Agreement content is released even when no listeners were registered.
        AgreementMgr.ReleaseContent();
        if (m_AddMessageListener)
        {
            Messenger.RemoveListener("StartLoadStage", ReleaseTexture);
            Messenger<bool>.RemoveListener("Game_LoadResEnd", OnShowLoginBtn);
            Messenger.RemoveListener("Third_LoginSuc", OnLoginEnd);
        }
    }

    #endregion

    //================================================================================

    #region 功能

    /**
     * @brief 游戏登录完成
     */ 
    void OnLoginEnd()
    {
        // Reached through "Third_LoginSuc"; the next StartLogin takes the "Third_LoginGame"
        // branch.
        m_ThirdLoginSuc = true;
        OnShowLoginBtn(false);
    }

    /*
     * @brief 显示或隐藏登录按钮
     */ 
    void OnShowLoginBtn(bool show)
    {
        // Also the "Game_LoadResEnd" handler, so resource loading elsewhere can show or hide the
        // prompt.
        m_ClickTips.SetActive(show);
        SetBtnCollider(show);
        // Once server info exists, any prompt toggle also hides the server button.
        if (m_ServerInfo != null)
        {
            m_BtnChooseServer.gameObject.SetActive(false);
        }
    }

    #endregion

    #region 海报释放
    //海报必须OnDestory才释放，内存吃得太多，现在退出登录界面就释放
    void ReleaseTexture()
    {
        // Unity's null check also catches a destroyed widget, which matters here because
        // "StartLoadStage" can arrive late.
        if (m_Poster != null)
        {
            m_Poster.mainTexture = null;
        }
        // Releases the poster texture by its key, whether or not the widget still exists.
        ExtraLoader.ReleaseExtraTexture(m_strPoster, null);
    }
    #endregion


    //================================================================================

    #region 服务器选取逻辑

    void InitServerInfo()
    {
        // GetJson leaves m_ServerInfo null when the content is empty or not a JSON object; in that
        // case the version and server labels are not set and m_CurServer stays null.
        GetJson();

        if (m_ServerInfo != null)
        {
            // Servers.ini is rewritten each time server info is present.
            CheckServerIni();
            SetVersion(m_ServerInfo.Version);
            // Falls back to the first listed server when the saved id is missing.
            m_CurServer = GetDefaultServer();
            if (m_CurServer != null)
            {
                SetCurServer(m_CurServer.m_ServerId);
            }

        }
    }

    void SetVersion(string version)
    {
        m_LabelVersion.text = SystemTips.GetTipsContent("GameVersion", string.Empty, version);
    }

    void ShowCurrentServerName(string serverName)
    {
        m_LabelServerName.text = serverName;
    }

    /**
     * @brief 更改服务器
     */
    public void SetCurServer(int id)
    {
        if(m_ServerInfo != null)
        {
            m_BtnChooseServer.gameObject.SetActive(true);
            m_CurServer = m_ServerInfo.GetServerInfoById(id);
            ShowCurrentServerName(m_CurServer.m_ServerName);
            // Pushes the new selection into the global settings right away.
            SaveServer();    
        }
    }

    void SaveServer()
    {
        if (m_ServerInfo != null)
        {
            if (m_CurServer != null)
            {
                ServerSetting.ServerIP = m_CurServer.m_ServerIp;
                ServerSetting.ServerPort = m_CurServer.m_ServerPort;
            }

            ServerSetting.UploadIP = m_ServerInfo.UploadIPInfo.m_IP;
            ServerSetting.UploadPort = m_ServerInfo.UploadIPInfo.m_Port;
            ServerSetting.DownloadIP = m_ServerInfo.DownloadIPInfo.m_IP;
            ServerSetting.DownloadPort = m_ServerInfo.DownloadIPInfo.m_Port;

            // Photo-wall endpoints are derived from the upload and download values, so these lines
            // must run after the four assignments above.
            ServerSetting.PhotoWallDownloadIP = SystemSetting.GetPhotoWallDownloadIP(ServerSetting.DownloadIP);
            ServerSetting.PhotoWallDownloadPort = SystemSetting.GetPhotoWallDownloadPort(ServerSetting.DownloadPort);
            ServerSetting.PhotoWallUploadIP = SystemSetting.GetPhotoWallUploadIP(ServerSetting.UploadIP);
            ServerSetting.PhotoWallUploadPort = SystemSetting.GetPhotoWallUploadPort(ServerSetting.UploadPort);

            // ThirdData keeps the chosen id and name for the third-party layer.
            ThirdData.m_LastServerId = m_CurServer.m_ServerId;
            ThirdData.m_ServerName = m_CurServer.m_ServerName;
        }
    }

    void CheckServerIni()
    {
        //写服务器信息  
        string strFilePath = CommonValue.ConfDir + "Servers.ini";
        //如果文件存在，则删除后重写                                        
        if (File.Exists(strFilePath))
        {
            // Any existing file is deleted, so the written content fully replaces it.
            File.Delete(strFilePath);
        }
        using (StreamWriter sw = new StreamWriter(strFilePath, false, CommonFunc.GetCharsetEncoding()))
        {
            sw.WriteLine("[Server]");
            sw.WriteLine("ServerIp" + "=" + "203.0.113.10");
            sw.WriteLine("ServerPort" + "=" + "7750");
            // WriteLine of NewLine emits two line breaks, leaving a blank line between sections.
            sw.WriteLine(sw.NewLine);

            sw.WriteLine("[Upload]");
            sw.WriteLine("UploadIp" + "=" + "upload.example");
            sw.WriteLine("UploadPort" + "=" + "8887");
            sw.WriteLine(sw.NewLine);

            sw.WriteLine("[Download]");
            sw.WriteLine("DownloadIp" + "=" + "download.example");
            sw.WriteLine("DownloadPort" + "=" + "8887");

            sw.Close();
        }        
    }

    /// <summary>
    /// Example: with LastServerID 0 and a list holding ids 5 and 8, the result is server 5; with
    /// LastServerID 8 and server 8 present, the result is server 8.
    /// </summary>
    CParserServerInfo.ServerInfo GetDefaultServer()
    {
        CParserServerInfo.ServerInfo result = null;
        int id = PlayerSetting.LastServerID;
        if (m_ServerInfo != null)
        {
            // An id of 0 means nothing was saved; a saved id that is no longer listed is handled
            // the same way.
            if (id == 0 || m_ServerInfo.GetServerInfoById(id) == null)
            {
                List<CParserServerInfo.ServerInfo> ltServerInfo = m_ServerInfo.GetServerList();
                if (ltServerInfo.Count > 0)
                {
                    id = ltServerInfo[0].m_ServerId;
                }
            }
        }

        result = m_ServerInfo.GetServerInfoById(id);

        return result;
    }

    void GetJson()
    {
        // The server list comes as a JSON string; only a top-level object is parsed.
        string strContent = PLoginLogic.GetServerInfo();
        if (!string.IsNullOrEmpty(strContent))
        {
            JsonNode_Object node = Json.Parse(strContent) as JsonNode_Object;
            if (node != null)
            {
                m_ServerInfo = new CParserServerInfo();
                m_ServerInfo.Parse(node);
            }
        }
    }

    /// <summary>
    /// Returns an empty string when no server was saved or the saved id is not in the list.
    /// </summary>
    string GetLastServerName()
    {
        int id = PlayerSetting.LastServerID;
        string result = string.Empty;
        if (id != 0 && m_ServerInfo != null)
        {
            CParserServerInfo.ServerInfo si = m_ServerInfo.GetServerInfoById(id);
            if (si != null)
            {
                result = si.m_ServerName;
            }
        }

        return result;
    }

    void OnClickChooseServer()
    {
        // Opens the panel with the full list, the saved server's name and the current id; the
        // button is hidden while the panel is open.
        if (m_ServerInfoCtrl != null && m_CurServer != null)
        {
            m_ServerInfoCtrl.Show(true, m_ServerInfo.GetServerList(), GetLastServerName(), m_CurServer.m_ServerId);
            m_BtnChooseServer.gameObject.SetActive(false);
        }
    }

    #endregion

    #region 腾讯三方平台功能

    void OnClickLoginQQ()
    {
        // Switching to a different platform clears the success flag so the next tap asks for
        // third-party login again; repeating the same platform keeps it.
        if (ThirdData.m_SelectedTencentPlatform != ThirdData.TencentPlatform.QQ)
        {
            m_ThirdLoginSuc = false;
        }

        // The selection is stored before StartLogin so that any login it triggers sees the chosen
        // platform.
        ThirdData.m_SelectedTencentPlatform = ThirdData.TencentPlatform.QQ;
        StartLogin();
    }

    void OnClickLoginWeChat()
    {
        if (ThirdData.m_SelectedTencentPlatform != ThirdData.TencentPlatform.WeChat)
        {
            m_ThirdLoginSuc = false;
        }

        ThirdData.m_SelectedTencentPlatform = ThirdData.TencentPlatform.WeChat;
        StartLogin();
    }

    #endregion

    //================================================================================

    #region 用户协议功能
    void OnClickUserAgreement()
    {
        ShowUserAgreement();
    }

    void OnClickConfirm()
    {
        // Acceptance is stored once and the check mark refreshed.
        if (!PValueLogic.AcceptArgeement)
        {
            PValueLogic.AcceptArgeement = true;
            UpdateCheckState();
        }
        // Resumes a login that was waiting for the agreement before the panel closes.
        if (m_isWaitUserAgreementLogin)
        {
            StartLogin();
        }

        HideUseAgreement();
    }

    void OnClickRefuse()
    {
        HideUseAgreement();
    }

    void ShowUserAgreement()
    {
    }
    void HideUseAgreement()
    {
    }
    void UpdateCheckState()
    {
    }
    IEnumerator LoadAgreementData()
    {
        // Passes the static-data, bundled and network directories, plus the agreement key, to the
        // loader, and steps it frame by frame.
        IEnumerator itor = (new UserAgreementLoder()).Load(CommonValue.StaDataDir, CommonValue.StaDataWWWDir,
            CommonValue.InStaDataDir, CommonValue.InStaDataWWWDir,
            CommonValue.NetStaDataDir, CommonDef.s_USERAGREEMENT);
        while (itor.MoveNext()) { yield return null; }
    }
    #endregion

    //=======================================================
    #region 账户中心

    /// <summary>
    /// 退出vtc账号
    /// </summary>
    void OnClickExitAccount()
    {
        // Asks the native platform layer to sign out, passing a single string argument.
        PCommonLogic.CallPlatformMethod("ExitMIRALIOAccount", new string[] { "miralioAcount" });
    }

    #endregion
}
