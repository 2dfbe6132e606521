/*
 * Runs the self-registration panel. PrepareReg shows it with empty fields, and the Next handler
 * checks the account and password inputs in a fixed order. If every check passes, it sends a
 * create-account request and waits for the server's reply. Otherwise it shows the tip for the
 * first check that failed. Back only hides the panel.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Logic.Loading;

public class OwnLogin_Reg : MonoBehaviour
{
    [SerializeField]
    private OwnLoginControl m_MainControl;
    [SerializeField]
    private UIInput m_InputAccount;
    [SerializeField]
    private UIInput m_InputPwd;
    [SerializeField]
    private UIInput m_InputConfirm;

    /// <summary>
    /// Clears all three inputs each time the panel opens, so text from an earlier attempt is never
    /// sent again.
    /// </summary>
    public void PrepareReg()
    {
        this.gameObject.SetActive(true);
        m_InputAccount.text = string.Empty;
        m_InputPwd.text = string.Empty;
        m_InputConfirm.text = string.Empty;
    }

    private void OnBackBtnClick()
    {
        this.gameObject.SetActive(false);
    }

    private void OnNextBtnClick()
    {
        // Every failing branch overwrites this default, and the success path returns before any
        // tip is shown, so this value itself is never displayed.
        string tipId = "Login_Begin";
        // Checks run from the outside in, and only the first failure is reported. Example: "abc12"
        // typed twice for a non-empty account passes the emptiness, match and character checks,
        // then fails the length test and gets the short-password tip.
        if (m_InputAccount.text.Length > 0)
        {
            if (m_InputPwd.text.Length > 0)
            {
                if (m_InputConfirm.text.Length > 0)
                {
                    if (m_InputPwd.text == m_InputConfirm.text)
                    {
                        if (!CommonFunc.HasChinese(m_InputAccount.text))
                        {
                            if (CommonFunc.IsAlphabetOrNumStr(m_InputPwd.text))
                            {
                                // Length is tested after the character rule, so a five-character
                                // password containing a symbol gets the character tip, not the
                                // length tip.
                                if (m_InputPwd.text.Length >= 6)
                                {
                                    // The plain account and password go to the main control before
                                    // sending. The request itself carries only the MD5 hash of the
                                    // password.
                                    m_MainControl.RemeberTempAcc(m_InputAccount.text, m_InputPwd.text);
                                    GameMsg_C2S_CreateAccount msg = new GameMsg_C2S_CreateAccount
                                    {
                                        m_PackageType = (byte)CommonValue.s_PackageType,
                                        m_nVID = (byte)CommonValue.ChargeVersion,//这是版本号
                                        m_strAccount = m_InputAccount.text,
                                        m_arPwd = XQMD5.getMd5Hash(m_InputPwd.text),
                                    };
                                    NetworkMgr.SendMsg(msg);
                                    // The wait is keyed on two message types, so either a
                                    // create-account result or a create-role request from the
                                    // server ends it.
                                    var types = new GameMsgType[]{GameMsgType.MSG_ACCOUNT_CreateAccountResult, GameMsgType.MSG_S2C_RequireCreateRole};
                                    MsgWaitMgr.StartWaiting(types);

                                    return;
                                }
                                else
                                {
                                    tipId = "Login_RegLessPwd";//密码需不少于6个字符
                                }
                            }
                            else
                            {
                                tipId = "Login_RegChinesePwd";//密码 只能是数字或者字母
                            }
                        }
                        else
                        {
                            tipId = "Login_RegChineseAcc";//账号中不能出现汉字
                        }
                    }
                    else
                    {
                        tipId = "Login_RegDiffPwd";//两次密码输入一样；密码不一致
                    }        
                }
                else
                {
                    tipId = "Login_RegEmptyConfirm";//密码确认不能为空
                }
            }
            else
            {
                tipId = "Login_RegEmptyPwd";//密码 不能为空；请输入密码
            }
        }
        else
        {
            tipId = "Login_RegEmptyAcc";//账号不能为空 请输入账号
        }
        // Reached only when a check fails: tipId is looked up in the system tips and shown in an
        // OK box.
        var content = SystemTips.GetTipsContent(tipId);
        TipsBoxMgr.ShowOKTipsBox(content);
    }    
}
