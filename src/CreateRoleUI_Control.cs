using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using UnityEngine;

/// <summary>
/// The role creation window that a login without a role opens: the player types a nickname and
/// picks a sex, and the role is asked for; the server's CreateRoleSuc then takes the new role into
/// the world. An empty nickname is refused with a tip.
/// </summary>
public class CreateRoleUI_Control : UIWnd
{
    [SerializeField]
    private UIInput m_InputName;
    [SerializeField]
    private UILabel m_SexLabel;

    private Sex_Type m_Sex = Sex_Type.Female;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_createrole; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_InputName.text = string.Empty;
        SetSex(Sex_Type.Female);
        base.OnShowWnd(wndData);
    }

    private void SetSex(Sex_Type sex)
    {
        m_Sex = sex;
        m_SexLabel.text = SystemTips.GetTipsContent(sex == Sex_Type.Male ? "Sex_Type_Male" : "Sex_Type_Female");
    }

    private void OnClickBoy()
    {
        SetSex(Sex_Type.Male);
    }

    private void OnClickGirl()
    {
        SetSex(Sex_Type.Female);
    }

    private void OnClickOK()
    {
        string name = m_InputName.text;
        if (string.IsNullOrEmpty(name))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("CreateRole_EmptyNick"));
            return;
        }

        // The role made here is new, so entering the world reports the creation once.
        MainLogic.UnCreateRoleFlag = true;
        GameMsg_C2S_CreateRole msg = new GameMsg_C2S_CreateRole();
        msg.m_strRoleName = name;
        msg.m_nSex = (byte)m_Sex;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_CreateRoleSuc, GameMsgType.MSG_S2C_CreateRoleFail);
    }
}
