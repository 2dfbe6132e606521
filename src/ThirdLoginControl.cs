/*
 * Drives login through third-party SDKs. An SDK result string reaches one of the OnMessage
 * handlers, is split on a delimiter, and its fields are mapped onto the PUID, token, account-name
 * and phone-number slots of a login request. That request is sent and cached in m_LoginMsg for
 * later resends, and a wait is started with ShowLoginBtn as its callback. Reply handlers
 * registered in Start then report a failed login, react to a failed connection, or start the
 * coroutine that swaps the login UI for role creation. Two messenger events let other code resend
 * the cached request or restart the SDK login.
 */
using System.Reflection.Emit;
using PrideLor.Client.Data.Tips;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using System.Text.RegularExpressions;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Login;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Third;
using System.Collections;

public class ThirdLoginControl : NetMonoBehaviour
{
    /// <summary>
    /// Reply type the login wait is keyed on, cast to GameMsgType where used. Both the first send
    /// and every resend wait on it.
    /// </summary>
    private const ushort LoginRespMsgType = 258;

    /// <summary>
    /// Last login request sent. OnLoginGame resends it unchanged, and while it is still null a
    /// resend request restarts the SDK login instead.
    /// </summary>
    GameMsg_C2S_Login m_LoginMsg;
    #region Init

    /// <summary>
    /// Registers the three reply handlers, starts the SDK login at once, then subscribes to two
    /// messenger events. OnDestroy removes those events by the same names, so a rename must be made
    /// in both places.
    /// </summary>
    void Start()
    {
        //add msg
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_LoginResult, OnRoleLoginRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequireCreateRole, OnRequireRole);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Connect, OnConnected);
        GetThirdLoginUI();
        //message
        Messenger.AddListener("Third_LoginGame", OnLoginGame);
        Messenger.AddListener("Show_ThirdLogin", GetThirdLoginUI);
    }

    /// <summary>
    /// Base cleanup runs first. After it, exactly the two messenger listeners added in Start are
    /// removed, with the same event names and handlers.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        Messenger.RemoveListener("Third_LoginGame", OnLoginGame);
        Messenger.RemoveListener("Show_ThirdLogin", GetThirdLoginUI);
    }

    /// <summary>
    /// Starts the SDK login from scratch; nothing cached in m_LoginMsg is reused.
    /// </summary>
    private void Reconnect()
    {
        GetThirdLoginUI();
    }

    /// <summary>
    /// Sets the payment string only for the two matching platform values; any other value leaves it
    /// unchanged. The two first-enter flags are set to true in every case.
    /// </summary>
    private void GetTencentLogin(ThirdData.TencentPlatform platform)
    {
        if (platform == ThirdData.TencentPlatform.QQ)
        {
            PPaymentLogic.SetPlatformPaymentStringTencent("qqLogin");
        }
        else if (platform == ThirdData.TencentPlatform.WeChat)
        {
            PPaymentLogic.SetPlatformPaymentStringTencent("wxLogin");
        }
        MainLogic.FirstEnterWorld = true;
        MainLogic.FirstEnterMall = true;
    }    

    /// <summary>
    /// Gets the third login UI.
    /// </summary>
    private void GetThirdLoginUI()
    {
        // Asks the SDK bridge to run its login, and the result string comes back through
        // OnMessageVietnam. Both first-enter flags are set to true again on every new attempt.
        PCommonLogic.SendLoginMessage(new PCallback<string>(OnMessageVietnam));
        MainLogic.FirstEnterWorld = true;
        MainLogic.FirstEnterMall = true;
    }
    #endregion

    /// <summary>
    /// Expects four fields joined by "&amp;@&amp;", in the order name, PUID, token, certificate. A
    /// string with fewer parts makes the indexing below throw.
    /// </summary>
    void OnMessageVietnam(string strParam)
    {
        Debug.Log("C# :" + strParam);
        // A null or empty result is only logged; no request is sent and no flag changes.
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");

        string userName = values[0];
        string getPuid = values[1];
        string getToke = values[2];
        string certi = values[3];

        // Both flags are cleared before the check, so a guest state from an earlier login does not
        // carry over. The account counts as a guest only when its PUID contains "_fastlogin_".
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        ThirdPlatformFlag.s_bisGuestAccount = false;
        if (getPuid.Contains("_fastlogin_"))
        {
            ThirdPlatformFlag.s_bisGuestAccount = true;
        }

        Platform_Type sdkType = Platform_Type.VIETNAM;

        // Arguments are positional (puid, token, username, phoneNumber). Here the name field fills
        // the PUID slot, the PUID field the account-name slot, and the certificate the
        // phone-number slot.
        OnMessageHandle(sdkType, userName, getToke, getPuid, certi);
    }

    void OnMessageDownjoy(string strParam)
    {
        // Splits on a single ampersand, escaped for the regex. The split happens before any
        // emptiness test, and the login is skipped only when the second field is empty.
        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "\\&");
        string puid = values[0];
        string username = values[1];
        string token = values[2];
        string certi = values[3];

        if (string.IsNullOrEmpty(username))
        {
            return;
        }
        else
        {
            OnMessageHandle(Platform_Type.DOWNJOY, puid, username, token, certi);
        }
    }

    private void _SendLoginMsg(GameMsgBase msg)
    {
        // Expects a GameMsg_C2S_Login. Package type and version are written again here, so every
        // path that sends through this method uses the current values.
        var loginMsg = msg as GameMsg_C2S_Login;
         loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
         loginMsg.m_nVID = (byte)CommonValue.ChargeVersion;
      
        // The PUID is copied to ThirdPlatformFlag before sending; OnLoginGame does the same when
        // it resends.
        ThirdPlatformFlag.s_PUID = loginMsg.m_nPUID;

        // Cached so OnLoginGame can send the same request again without going back through the
        // SDK.
        m_LoginMsg = loginMsg;

        NetworkMgr.SendMsg(loginMsg);

        // ShowLoginBtn is handed to the wait as its callback, and it makes the login screen usable
        // again.
        MsgWaitMgr.StartWaiting((GameMsgType)LoginRespMsgType, ShowLoginBtn);
        // Broadcast right after sending and before any reply, so listeners learn only that the
        // request went out.
        Messenger.Broadcast("Third_LoginSuc");
    }

    #region normal SDK
    //网页UC
    void OnMessageUCWeb(string strParam)
    {
        // Uses two fields. The first becomes the token, the fixed text "Android" fills the
        // account-name slot, the second field fills the phone-number slot, and the PUID slot is
        // empty.
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string strSSID = string.Empty;
        string strUCID = string.Empty;
        string currAvailableServerID = string.Empty;


        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        strSSID = values[0];
        strUCID = values[1];
        currAvailableServerID = "Android";

        OnMessageHandle(Platform_Type.WEB_UC, string.Empty, strSSID, currAvailableServerID, strUCID);
    }

    //91
    void OnMessageWL91(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");

        string ssoSID = string.Empty;
        string nickName = string.Empty;
        string uid = string.Empty;
        string availableServerID = string.Empty;


        // Fields come in the order session id, nickname, user id, server id. The nickname fills
        // the PUID slot and the server id the phone-number slot.
        ssoSID = values[0];
        nickName = values[1];
        uid = values[2];
        availableServerID = values[3];

        OnMessageHandle(Platform_Type.USE91, nickName, ssoSID, uid, availableServerID);
    }

    //小米
    void OnMessageMIUI(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");

        // Fields are token, user id, name, certificate; the user id goes to the PUID slot and the
        // token stays in the token slot.
        string access_token = values[0];
        string uid = values[1];
        string userName = values[2];
        string certi = values[3];
        OnMessageHandle(Platform_Type.MIUI, uid, access_token, userName, certi);
    }

    //腾讯
    void OnMessageTencent(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string getpuid = values[0];
        string gettoken = values[1];
        string getpfKey = values[2];
        string usePlatform = values[3];
        // The fourth field fills the account-name slot and the third the phone-number slot.
        OnMessageHandle(Platform_Type.TENCENT, getpuid,gettoken,usePlatform,getpfKey);
    }

        //360
    void OnMessageQh360(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");

        string username = values[0];
        string sid = values[1];

        // Only two fields are read. The first becomes the token and the second the phone-number
        // slot; PUID and account name are sent empty.
        OnMessageHandle(Platform_Type.QIHOO360, string.Empty, username, string.Empty, sid);
    }

    //百度
    void OnMessageBaiDu(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string loginStr = values[0];
        string userName = values[1];
        string puid = values[2];

        OnMessageHandle(Platform_Type.BAIDU, loginStr, userName, string.Empty, puid);
    }
    //酷我
    void OnMessageKuWo(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");

        string usersession = values[0];
        string puid = values[1];
        string avaliableServer = values[2];
        string certi = values[3];

        // The second field fills the PUID slot and the first the token slot.
        OnMessageHandle(Platform_Type.KUWOSDK, puid, usersession, avaliableServer, certi);
    }

    //4399
    void OnMessage4399(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string sid = values[0];
        string username = values[1];
        string avaliableServer = values[2];
        string certi = values[3];

        OnMessageHandle(Platform_Type.YOUXIPAI4399, username, sid, avaliableServer, certi);
    }

    //金山
    void OnMessageKingsoft(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Reads fields 0, 1, 3 and 4, so the input needs at least five parts; field 2 is never
        // read.
        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string access_token = values[0];
        string uid = values[1];
        string username = values[3];
        string puid = values[4];

        OnMessageHandle(Platform_Type.KINGSOFT, uid, access_token,puid,username);
    }

    //优酷
    void OnMessageYouKu(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string access_token = values[0];
        // Only fields 0 and 2 are read: the first as the token, the third as the phone-number
        // slot.
        string puid = values[2];

        OnMessageHandle(Platform_Type.YOUKU, string.Empty, access_token, string.Empty, puid);
    }
    //快用
    void OnMessageKuaiyong(string strParam)
    {
        // The whole string is used as the token, with no splitting and every other slot empty.
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        //传回一个字符串
        OnMessageHandle(Platform_Type.KUAIYONG, string.Empty, strParam, string.Empty, string.Empty);
    }

    void OnMessageKY7659(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // The raw string is logged only after the request has already gone out.
        OnMessageHandle(Platform_Type.KY7659, string.Empty, strParam, string.Empty, string.Empty);
        Debug.Log("strParam:" + strParam);
    }
        //手机乐趣
    void OnMessageKuPai(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string sid = values[0];
        string puid = values[1];

        OnMessageHandle(Platform_Type.KUPAI, string.Empty, sid, string.Empty, puid);
    }

   
    void OnMessagePPHelp(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

            // This format uses "&&" as its separator instead of "&@&". The second field fills the
            // PUID slot and the third the token.
            string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&&");
            string username = values[0];
            string puid = values[1];
            string token = values[2];

            OnMessageHandle(Platform_Type.PPHELP, puid, token, username, string.Empty);
    }
    //爱奇艺Apple
    void OnMessageIIApple(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Also split on "&&"; the name becomes the token and the second field the PUID.
        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&&");
        string username = values[0];
        string puid = values[1];

        OnMessageHandle(Platform_Type.IIAPPLE, puid, username, string.Empty, string.Empty);
    }

    //天天动听
    void OnMessageTTDT(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string username = values[0];
        string sid = values[1];
        string puid = values[2];
        string avaliableServer = values[3];

        // The third field fills the PUID slot, the first the token, the second the account name
        // and the fourth the phone-number slot.
        OnMessageHandle(Platform_Type.TTDT, puid, username, sid, avaliableServer);
    }
    #endregion

    void OnMessageEfunfun(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string puid = values[0];
        string openid = values[1];
        string openkey = values[2];

        
        // The second field fills the PUID slot and the first the token slot.
        OnMessageHandle(Platform_Type.EFUNFUN, openid, puid, openkey,string.Empty);
    }

    //豆丁
    void OnMessageDDL(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string puid = values[0];
        string username = values[1];
        string session = values[2];
        string certi = values[4];

        string status = string.Empty;

        // Field 3 travels in the phone-number slot. Field 4 is not part of the request: it is
        // stored as the user type only after sending.
        status = values[3];

        OnMessageHandle(Platform_Type.USE_302, session, puid, username, status);
        ThirdData.SetUserType(certi);
    }

    //ios
    void OnMessageIOS(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");

        string user = values[0];
        string token = values[1];
        string puid = values[2];
        string certi = values[3];

        // The certificate is not sent; it is passed to ThirdData.SetUserType only after the
        // request has gone out.
        OnMessageHandle(Platform_Type.IOS, puid, user, token, string.Empty);
        ThirdData.SetUserType(certi);
    }

    //OPPO
    void OnMessageOPPO(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string sign = values[0];
        string oppoStr = values[1];
        string time = values[2];
        string certi = values[3];

        // The second field fills the PUID slot, the time the token slot, and the first field the
        // account-name slot.
        OnMessageHandle(Platform_Type.OPPO, oppoStr, time, sign, certi);
    }

    //91  IOS 平台
    void OnMessageItools(string strParam)
    {
        Debug.Log("C#-OnMessageItools:" + strParam);

        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Split on double underscores. The second field becomes the PUID, the third the token and
        // the first the account name.
        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "__");
        string userID = values[0];
        string sid = values[1];
        string avaliableServer = values[2];

        OnMessageHandle(Platform_Type.USE91_IOS, sid, avaliableServer, userID, string.Empty);
    }

    //豌豆荚
    void OnMessageWDJ(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");

        string uid = values[0];
        string pkey = values[1];
        string token = values[2];
        string certi = values[3];
        // The token field fills the PUID slot and the user id the token slot.
        OnMessageHandle(Platform_Type.WDJ, token, uid, pkey, certi);
    }

        //同步推
    void OnMessageTongBuTui(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Same format and slot mapping as OnMessageItools; only the platform value differs.
        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "__");
        string userID = values[0];
        string sid = values[1];
        string avaliableServer = values[2];

        OnMessageHandle(Platform_Type.TONGBUTUI, sid, avaliableServer, userID, string.Empty);
    }

    void OnMessageAnZhi(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string o_suty = values[0];
        string newlogin = values[1];
        string token = values[2];
        string certi = values[3];
        OnMessageHandle(Platform_Type.ANZHI, o_suty, token, newlogin, certi);
    }
    void OnMessageLenovo(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string token = values[0];
        string certi = values[1];
        // Only two fields: the first is the token and the second the phone-number slot.
        OnMessageHandle(Platform_Type.LENOVO, string.Empty, token, string.Empty, certi);
    }

    void OnMessageAliBaBa(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string gsthUniqueId = values[0];
        string sid = values[1];
        string uid = values[2];
        string avaliableServer = values[3];
        OnMessageHandle(Platform_Type.ALIBABA, gsthUniqueId, uid, sid, avaliableServer);
    }

    void OnMessageYingYongHui(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string gsthUniqueId = values[0];
        string sid = values[1];
        string appId = values[2];
        string certi = values[3];

        OnMessageHandle(Platform_Type.YINGYONGHUI, gsthUniqueId, appId, sid, certi);
    }

   //vivo
    void OnMessageVivo(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string gsthUniqueId = values[0];
        string sid = values[1];
        string uid = values[2];
        string certi = values[3];

        OnMessageHandle(Platform_Type.VIVO, sid, uid, gsthUniqueId, certi);
    }

    //迅雷  QIDIAN
    void OnMessageXunLei(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string uid = values[1];
        string sid = values[2];
        string username = values[0];
        string certi = values[3];

        // Fields are read out of order: field 2 fills the PUID slot, field 0 the token, field 1
        // the account name and field 3 the phone-number slot.
        OnMessageHandle(Platform_Type.QIDIAN, sid, username, uid, certi);
    }
    //37玩
    void OnMessageSy37(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string uid = values[1];
        string sid = values[2];
        string username = values[0];
        string certi = values[3];


        // Same field layout and slot mapping as OnMessageXunLei.
        OnMessageHandle(Platform_Type.YISHIWAN, sid, username, uid, certi);
    }

    //华为
    void OnMessageHuaWei(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string uid = values[1];
        string sid = values[2];
        string username = values[0];
        string certi = values[3];


        // Same field layout and slot mapping as OnMessageXunLei.
        OnMessageHandle(Platform_Type.HUAWEI, sid, username, uid, certi);
    }

     //MMY
    void OnMessageMMY(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string username = values[0];
        string sid = values[1];
        string puid = values[2];

        string certi = values[3];

        OnMessageHandle(Platform_Type.MMY,  puid,username , sid, certi);
    }

     //酷狗
    void OnMessageKuGou(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string username = values[0];
        string sid = values[2];

        string puid = values[1];

        string certi = values[3];

        OnMessageHandle(Platform_Type.KUGOU,  sid,username , puid, certi);
    }

    //金立
    void OnMessageAmigo(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");

        string puid = values[2];

        string username = values[1];

        string sid = values[0];

        string certi = values[3];

        // The second field fills the PUID slot, the third the token and the first the account
        // name.
        OnMessageHandle(Platform_Type.AMIGO, username, puid, sid, certi);
    }

    //PPW
    void OnMessagePPW(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string puid = values[1];
        string sid = values[0];
        string certi = values[2];

        OnMessageHandle(Platform_Type.PPW, string.Empty, puid, sid, certi);
    }

    //ayg
    void OnMessageAisi(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string token = strParam;
        // The whole string is the token, and the other slots are empty.
        OnMessageHandle(Platform_Type.AISI, string.Empty, token, string.Empty, string.Empty);
    }

    //YY
    void OnMessageYYGame(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string puid = values[0];
        string username = values[1];

        string certi = values[2];

        OnMessageHandle(Platform_Type.YY, puid, string.Empty, username, certi);
    }

    //游游
    void OnMessageYOUYOU(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string puid = values[0];
        string username = values[1];

        string certi = values[2];

        OnMessageHandle(Platform_Type.YOUYOU, puid, string.Empty, username, certi);
    }

    //PPS
    void OnMessagePPS(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");
        string puid = values[0];
        string username = values[1];

        string certi = values[3];

        // The token is the third field even though it is read after the certificate.
        string token = values[2];

        OnMessageHandle(Platform_Type.PPS, puid, token, username, certi);
    }

    //豆豆
    void OnMessageDOUDOU(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");

        string puid = values[0];

        string certi = values[2];

        string token = values[1];

        OnMessageHandle(Platform_Type.DOUDOU, puid, token, string.Empty, certi);
    }

    //迅游
    void OnMessageXY(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&&");

        string token = values[1];
        string puid = values[0];

        // Split on "&&"; the first field is the PUID and the second the token.
        OnMessageHandle(Platform_Type.XUNYOU, puid, token, string.Empty, string.Empty);
    }

    //电信
    void OnMessageDIANXIN(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, "&@&");

        string puid = values[0];
        string certi = values[1];

        OnMessageHandle(Platform_Type.DIANXIN, string.Empty, puid, string.Empty, certi);
    }

    //TT
    void OnMessageTT(string strParam)
    {
        // Goes through OnMessageCommon, so the first four fields fill PUID, token, name and phone
        // number in that order.
        OnMessageCommon(strParam, "&@&", Platform_Type.TT);
    }

    //PPTV
    void OnMessagePPTV(string strParam)
    {
        // Same path as OnMessageTT with a different platform value.
        OnMessageCommon(strParam, "&@&", Platform_Type.PPTV);
    }

    //美图
    void OnMessageMeiTu(string strParam)
    {
        OnMessageCommon(strParam, "&@&", Platform_Type.MEITU);
    }
  
    void OnRoleLoginRes(GameMsgBase msg)
    {
        // Handles only a nonzero result. The server's error string is used as the tip id looked up
        // in SystemTips, and the login buttons are enabled again. A zero result or a message of
        // another type does nothing here.
        var result = msg as GameMsg_LoginResult;
        if (result != null)
        {
            if (result.nResult != 0)
            {
                GameExitControl.ShowYesBox(SystemTips.GetTipsContent(result.m_strError), null);
              
                ShowLoginBtn();
            }
        }
    }
    void OnRequireRole(GameMsgBase msg)
    {
        // Runs on the shared MainCoroutine host, not on this component, so destroying this object
        // while the UI is torn down does not stop the sequence.
        MainCoroutine.mainCoroutine.StartCoroutine(OnShowCreateRoleUI());
    }

    IEnumerator OnShowCreateRoleUI()
    {
        // 0.显示切换界面
        var itor = SwitchingControl.ShowSwitching(true, 100);
        // Each step's iterator is driven by hand, with one MoveNext per frame. Whatever it yields
        // is ignored, so timed waits inside it are not honoured.
        while (itor.MoveNext())
        {
            yield return null;
        }

        // 1.加载资源
        itor = ClientResourcesMgr.LoadClientResource();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // 2.此处删掉最开始Login界面
        itor = UIMgr.DestoryAllUIAsync();
        while (itor.MoveNext())
        {
            yield return null;
        }
        // The login root is looked up by name after all UI is destroyed, and removed separately if
        // it still exists; a missing object is skipped.
        GameObject preObject = GameObject.Find("LoginUI");
        if (preObject != null)
        {
            GameObject.Destroy(preObject);
        }

        // The create-role UI is shown only after resources have loaded and the old UI is gone.
        itor = UIMgr.ShowUIAsync(UIFlag.ui_createrole);
        while(itor.MoveNext()){
        	yield return null;
        }
        // The last server id is saved before the switching screen is hidden.
        PlayerSetting.LastServerID = ThirdData.m_LastServerId;

        SwitchingControl.HideSwitching();
    }

    void OnLoginGame()
    {
        // A cached request is resent with its original token and PUID. Without one, the SDK login
        // starts over.
        if (m_LoginMsg != null)
        {
            ThirdPlatformFlag.s_PUID = m_LoginMsg.m_nPUID;
            NetworkMgr.SendMsg(m_LoginMsg);
            MsgWaitMgr.StartWaiting((GameMsgType)LoginRespMsgType, ShowLoginBtn);
        }
        else
        {
            GetThirdLoginUI();
        }
    }

    void OnConnected(GameMsgBase msg)
    {
        var conMsg = msg as GAMEMSG_SYSTEM_connect;
        if (conMsg != null)
        {
            // Only a failed connect is handled: the pending wait is stopped and the buttons are
            // enabled again. A successful connect does nothing here.
            if (!conMsg.m_bSucceed)
            {
                MsgWaitMgr.StopWaiting();
                ShowLoginBtn();

            }
        }
    }

    /// <summary>
    /// This broadcast is how this control hands the login screen back to the user. It is used after
    /// a failed login, a failed connect, and as the wait callback.
    /// </summary>
    void ShowLoginBtn()
    {
        //此时，登录界面已经可以操作
        Messenger<bool>.Broadcast("Game_LoadResEnd",true);
    }

    /// <summary>
    /// Generic path for formats whose fields already come in slot order. Example:
    /// "p&amp;@&amp;t&amp;@&amp;n" gives PUID p, token t, name n and a null phone number.
    /// </summary>
    void OnMessageCommon(string strParam, string split, Platform_Type type)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] values = System.Text.RegularExpressions.Regex.Split(strParam, split);
        OnMessageHandle(type, values);
    }
    /// <summary>
    /// Pads missing fields with null and drops any beyond the fourth. A null array gives all nulls,
    /// which then stops at the empty-token check. Only the two-argument calls bind here; calls with
    /// five strings bind to the other overload.
    /// </summary>
    void OnMessageHandle(Platform_Type platform, params string[] strParams)
    {
        int count = strParams != null ? strParams.Length : 0;
        OnMessageHandle(platform,
            count > 0 ? strParams[0] : null,
            count > 1 ? strParams[1] : null,
            count > 2 ? strParams[2] : null,
            count > 3 ? strParams[3] : null);
    }
    /// <summary>
    /// Every SDK path ends here. The switch-player flag is cleared even when the token is empty and
    /// nothing is sent.
    /// </summary>
    void OnMessageHandle(Platform_Type platform, string puid, string token, string username, string phoneNumber)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        // An empty token ends the login here, before any request is built or cached.
        if (string.IsNullOrEmpty(token))
        {
            return;
        }
        GameMsg_C2S_Login msg = new GameMsg_C2S_Login();

        msg.m_PackageType = (byte)CommonValue.s_PackageType;
        msg.m_nVID = (byte)CommonValue.ChargeVersion;

        msg.m_nPID = (byte)platform;
        msg.m_nPUID = puid;
        msg.m_strToken = token;
        msg.m_strAccountName = username;
        // The password field carries the MD5 of the same fixed string for every platform and user.
        msg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        msg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(msg);

        // ThirdData is filled only after sending, copied from the message. The platform is stored
        // as its byte value written as text.
        ThirdData.m_Pid = msg.m_nPID.ToString();
        ThirdData.m_Puid = msg.m_nPUID;
        ThirdData.m_AccountName = msg.m_strAccountName;
    }
}
