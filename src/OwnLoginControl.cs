/*
 * Account login window. It restores a remembered account and password from an encrypted settings
 * file, validates the inputs and sends a login request carrying the MD5 hash of the password.
 * Server replies arrive through handlers registered in Start. A successful login or account
 * creation saves or deletes the remembered credentials according to the remember option, and a
 * create-role request swaps the whole UI to the role creation screen. The typed account and
 * password are held in fields between sending and the reply, so the reply handlers save what was
 * actually submitted.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Data.Setting;

public class OwnLoginControl : UIWnd
{
    [SerializeField]
    OwnLogin_Reg m_RegisterUI = null;
    [SerializeField]
    UIInput m_InputAccount = null;
    [SerializeField]
    UIInput m_InputPwd = null;
    [SerializeField]
    UICheckboxExtern m_RadioRemember = null;
    [SerializeField]
    GameObject m_ForgetPwd = null;
    [SerializeField]
    GameObject m_SinaLoginBtn = null;

    /// <summary>
    /// Toggled by OnRemeberClick rather than read from the checkbox, so it stays in step only
    /// because OnShowWnd sets the box from this value.
    /// </summary>
    bool m_bRememberPwd = false;
    string m_strAccount = string.Empty;
    string m_strPwd = string.Empty;
    string m_strAccFilePath = string.Empty;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_ownlogin; }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Connect, OnConnectRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_CreateAccountResult, OnCreateAccountRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_LoginResult, OnRoleLoginRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequireCreateRole, OnRequireRole);
    }

    protected override void Awake()
    {
        base.Awake();
        // Path of the credentials file. _InitAcc reads it here, before the window is first shown,
        // so OnShowWnd can prefill the inputs.
        m_strAccFilePath = CommonValue.ConfDir + "AccountSetting";

        _InitAcc();
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_ForgetPwd.SetActive(false);
        m_SinaLoginBtn.SetActive(false);
        m_RegisterUI.gameObject.SetActive(false);

        m_InputAccount.text = m_strAccount;
        m_InputPwd.text = m_strPwd;
        m_RadioRemember.CheckedInstantly = m_bRememberPwd;

        MainLogic.FirstEnterWorld = true;
        MainLogic.FirstEnterMall = true;

        base.OnShowWnd(wndData);
    }

    public void RemeberTempAcc(string strAccount, string strPwd)
    {
        m_strAccount = strAccount;
        m_strPwd = strPwd;
    }

    //------------------------------------------------------------------
    // button callbacks

    void OnRegBtnClick()
    {
        m_RegisterUI.PrepareReg();
    }

    void OnLoginBtnClick()
    {
        // Checks run in this order: empty account, empty password, Chinese characters in the
        // password. Each failure shows its own tip and sends nothing.
        if (m_InputAccount.text.Length > 0)
        {
            if (m_InputPwd.text.Length > 0)
            {
                if (!CommonFunc.HasChinese(m_InputPwd.text))
                {
                    // Keeps the submitted pair so a later success reply can save it.
                    RemeberTempAcc(m_InputAccount.text, m_InputPwd.text);

                    // send login msg
                    GameMsg_C2S_Login c2s = new GameMsg_C2S_Login();
                    c2s.m_PackageType = (byte)CommonValue.s_PackageType;
                    c2s.m_nVID = (byte)CommonValue.ChargeVersion;
                    c2s.m_strAccountName = m_InputAccount.text;
                    c2s.m_nPID = 1;
                    c2s.m_nPUID = string.Empty;
                    c2s.m_strToken = string.Empty;
                    
                    // MD5加密
                    c2s.m_arPwd = XQMD5.getMd5Hash(m_InputPwd.text);

					NetworkMgr.SendMsg(c2s);

                    // The wait is keyed to the connect message; OnConnectRes ends it only when the
                    // connect failed.
                    MsgWaitMgr.StartWaiting(GameMsgType.MSG_SYSTEM_Connect);
                }
                else
                {
                    string strTips = SystemTips.GetTipsContent("Login_RegChinesePwd");
                    TipsBoxMgr.ShowOKTipsBox(strTips, null);
                }
            }
            else
            {
                string strTips = SystemTips.GetTipsContent("Login_MainEmptyPwd");
                TipsBoxMgr.ShowOKTipsBox(strTips, null);
            }
        }
        else
        {
            string strTips = SystemTips.GetTipsContent("Login_MainEmptyAcc");
            TipsBoxMgr.ShowOKTipsBox(strTips, null);
        }
    }

    void OnRemeberClick()
    {
        m_bRememberPwd = !m_bRememberPwd;
    }

    //------------------------------------------------------------------
    // NetMessage Callback

    void OnConnectRes(GameMsgBase msg)
    {
        GAMEMSG_SYSTEM_connect res = msg as GAMEMSG_SYSTEM_connect;
        if (res != null)
        {
            if (!res.m_bSucceed)
            {
                MsgWaitMgr.StopWaiting();
            }
        }
    }

    void OnCreateAccountRes(GameMsgBase msg)
    {
        GameMsg_S2C_CreateAccountRes res = msg as GameMsg_S2C_CreateAccountRes;
        if (res != null)
        {
            // Account creation reports success as 1, while login below reports success as 0. Any
            // other value shows the server's error key as a tip.
            if (res.m_nRes != 1)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_strError), null);
            }
            else
            {
                _RemeberRealAcc();
            }
        }
    }

    void OnRoleLoginRes(GameMsgBase msg)
    {
        GameMsg_LoginResult res = msg as GameMsg_LoginResult;
        if (res != null)
        {
            if (res.nResult != 0)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_strError), null);
            }
            else
            {
                _RemeberRealAcc();
            }
        }
    }

    void OnRequireRole(GameMsgBase msg)
    {
        // The sequence runs on MainCoroutine.mainCoroutine rather than on this window, so it is
        // not tied to this window while it tears down all UI.
        MainCoroutine.mainCoroutine.StartCoroutine(OnShowCreateRoleUI());
    }

    //------------------------------------------------------------------

    IEnumerator OnShowCreateRoleUI()
    {
        // Order matters. The switching screen covers the swap, client resources load, all windows
        // are destroyed, and only then is the role creation window opened with this window's ID.
        // The switching screen is hidden last.
        IEnumerator itor = SwitchingControl.ShowSwitching(true, 100);
        while (itor.MoveNext()) yield return null;
        
        itor = ClientResourcesMgr.LoadClientResource();
        while (itor.MoveNext()) yield return null;

        itor = UIMgr.DestoryAllUIAsync();
        while (itor.MoveNext()) yield return null;
        

        itor = UIMgr.ShowUIAsync(UIFlag.ui_createrole, null, this.UIID);
        while (itor.MoveNext()) yield return null;

        PlayerSetting.LastServerID = ThirdData.m_LastServerId;

        SwitchingControl.HideSwitching();
    }

    //------------------------------------------------------------------

    void _InitAcc()
    {
        if (PlayerSetting.RemeberPwd)
        {
            m_bRememberPwd = true;

            if (File.Exists(m_strAccFilePath))
            {
                using (StreamReader sr = new StreamReader(m_strAccFilePath, CommonFunc.GetCharsetEncoding()))
                {
                    // The file holds two lines: the encrypted account, then the encrypted
                    // password. If either line is missing, both fields keep their previous values.
                    String strAccLine = sr.ReadLine();
                    String strPwdLine = sr.ReadLine();
                    if (strAccLine != null && strPwdLine != null)
                    {
                        m_strAccount = XQConvert.Decrypt(strAccLine);
                        m_strPwd = XQConvert.Decrypt(strPwdLine);
                    }

                    sr.Close();
                }
            }
        }
        else
        {
            m_bRememberPwd = false;
            m_strAccount = string.Empty;
            m_strPwd = string.Empty;
        }
    }

    void _RemeberRealAcc()
    {
        // The remember choice is saved on every success, before the file is written or deleted.
        PlayerSetting.RemeberPwd = m_bRememberPwd;

        if (PlayerSetting.RemeberPwd)
        {
            // The file is overwritten only when both values are non-empty; otherwise any older
            // file is left unchanged.
            if (m_strAccount.Length > 0 &&
                m_strPwd.Length > 0)
            {
                string strEncryAcc = XQConvert.Encrypt(m_strAccount);
                string strEncryPwd = XQConvert.Encrypt(m_strPwd);
                using (StreamWriter sw = new StreamWriter(m_strAccFilePath, false, CommonFunc.GetCharsetEncoding()))
                {
                    sw.WriteLine(strEncryAcc);
                    sw.WriteLine(strEncryPwd);
                    sw.Close();
                }
            }
        }
        else
        {
            // File.Delete does not throw when the file is absent, so forgetting works even when
            // nothing was saved.
            m_strAccount = string.Empty;
            m_strPwd = string.Empty;
            File.Delete(m_strAccFilePath);
        }
    }

    //------------------------------------------------------------------

    void OnSinaBtnClick()
    { }

    void OnForgetPwdBtnClick()
    { }
}
