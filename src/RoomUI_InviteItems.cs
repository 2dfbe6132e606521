/*
 * Shows one invitee row in an invite list and forwards its checkbox toggles to the owning
 * RoomUI_Invite. The list assigns InviteMgr, which marks the row initialised; before that, the
 * choose and unchoose callbacks do nothing. UpdateInvite fills in the name, level and sex icon and
 * hides the state label, SetState shows that label with text for a friend room state, and
 * SetVIPColor sets the name colour.
 */
using UnityEngine;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Data.Tips;

public class RoomUI_InviteItems : DragpanelItem
{
    [SerializeField]
    private UILabel m_NameLabel;

    [SerializeField]
    private UILabel m_LevLabel;

    [SerializeField]
    private UILabel m_StateLabel;

    [SerializeField]
    private UISprite m_BoySprite;

    [SerializeField]
    private UISprite m_GirlSprite;

    [SerializeField]
    private UIMultiCheckbox m_ChooseRadio;

    //玩家ID
    private uint m_RoleID;

    /// <summary>
    /// Set only through the InviteMgr setter.
    /// </summary>
    private RoomUI_Invite m_Invite;

    public override void OnCreate()
    {
        // Rows are created unchecked, and OnShow unchecks them again, so a row that is shown again
        // does not keep its earlier tick.
        ChooseRadio.startsChecked = false;        
    }

    public override void OnShow()
    {
        ChooseRadio.CheckedInstantly = false;
    }

    public RoomUI_Invite InviteMgr
    {
        set 
        {
            m_Invite = value;
            // Assigning the manager also sets m_HasInit; the choose handlers and the list check
            // HasInit() before acting.
            m_HasInit = true;
        }
    }

    public UIMultiCheckbox ChooseRadio
    {
        get { return m_ChooseRadio; }
    }

    void OnInviteChoose()
    {
        // Only rows that have a manager report choices; a null manager after init is logged.
        if(HasInit())
        {
            //选中邀请玩家
            if (m_Invite != null)
            {
                m_Invite.ChooseInvitee(m_RoleID);
            }
            else
            {
                Debug.LogError("RoomUI_InviteItems OnInviteChoose,m_Invite can not be null.");
            }            
        }        
    }

    void OnInviteUnchoose()
    {
        // Unlike the choose handler, a null manager here is ignored without logging.
        if (HasInit() && m_Invite != null)
        {
            m_Invite.UnchooseInvitee(m_RoleID);
        }
    }

    void OnInviteForbidden()
    {
        // Only shows the Room_InviteTooMany tip; the selection is not changed.
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_InviteTooMany"), null);
    }

    //更新邀请
    public void UpdateInvite(uint roleID, string roleName, int roleLevel, Sex_Type roleSex)
    {
        //玩家ID
        m_RoleID = roleID;

        //玩家名称
        m_NameLabel.text = roleName;

        //玩家等级
        m_LevLabel.text = "Lv "+roleLevel.ToString();

        // Any value other than Male shows the girl icon.
        if (roleSex == Sex_Type.Male)
        {
            m_BoySprite.gameObject.SetActive(true);
            m_GirlSprite.gameObject.SetActive(false);
        }
        else
        {
            m_BoySprite.gameObject.SetActive(false);
            m_GirlSprite.gameObject.SetActive(true);
        }

        // The state label stays hidden unless SetState is called, which only friend rows do.
        m_StateLabel.gameObject.SetActive(false);
    }

    public void SetState(byte roleState)
    {
        m_StateLabel.gameObject.SetActive(true);
        string curState = string.Empty;

        // A value outside the four handled states leaves the label visible but empty.
        switch ((FriendRoomState)roleState)
        {
            case FriendRoomState.FriendRoomState_Free:
                curState = SystemTips.GetTipsContent("All_Free");
                break;
            case FriendRoomState.FriendRoomState_Waiting:
                curState = SystemTips.GetTipsContent("All_Waiting");
                break;
            case FriendRoomState.FriendRoomState_Watching:
                curState = SystemTips.GetTipsContent("All_Watching");
                break;
            case FriendRoomState.FriendRoomState_Dancing:
                // Dancing shows the All_Gaming tip text.
                curState = SystemTips.GetTipsContent("All_Gaming");
                break;
        }

        m_StateLabel.text = curState;
    }


    /// <summary>
    /// 设置VIP等级颜色
    /// </summary>
    /// <param name="bIsVIP"></param>
    /// <param name="nVIPLevel"></param>
    public void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
    {
        // Key 0 is used for non-VIPs and for VIP level 0, e.g. (true, 3) gives key 3, while (true,
        // 0) and (false, 5) give 0; black is passed as the default colour.
        ushort key = 0;
        if (bIsVIP && nVIPLevel > 0)
        {
            key = nVIPLevel;
        }
        
        m_NameLabel.color = VIPData.GetVIPNameColor(key, Color.black);
    }
    
}
