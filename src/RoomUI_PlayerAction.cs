/*
 * Drives the action popup for a clicked room player. ClickPlayer stores the target's ID, name,
 * sex, seat type, position and VIP data. It then picks, for each action, whether the live button
 * or its disabled counterpart is shown, based on host rights, VIP rank, room type, the friend and
 * black lists, a same-sex function switch and dance group rights. Every button handler passes the
 * stored values to RoomUI_Control or opens the couple apply UI, then hides the popup and the
 * blocking overlay. DisableAct resets the stored identity but does not hide the popup itself.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
public class RoomUI_PlayerAction : MonoBehaviour
{
    [SerializeField]
    private RoomUI_Control m_Control;

    [SerializeField]
    private GameObject m_AddFriendBtn;

    [SerializeField]
    private GameObject m_AddBlackBtn;

    [SerializeField]
    private GameObject m_KickBtn;

    [SerializeField]
    private GameObject m_SetHostBtn;

    //不可以添加好友按钮
    [SerializeField]
    private GameObject m_DisAddFriendBtn;

    //不可以添加黑名单按钮
    [SerializeField]
    private GameObject m_DisAddBlackBtn;

    //不可以踢人按钮
    [SerializeField]
    private GameObject m_DisKickBtn;

    //不可以设置房主按钮
    [SerializeField]
    private GameObject m_DisSetHostBtn;

    [SerializeField]
    private UIImageButton m_CoupleBtn;

    [SerializeField] 
    private GameObject m_AddToDanceGroupBtn;

    /// <summary>
    /// Optional overlay shown while the popup is open; every access checks it for null.
    /// </summary>
    [SerializeField]
    private GameObject m_Blocking;

    //当前玩家信息
    private uint m_RoleID;
    private string m_RoleName = string.Empty;
    private Sex_Type m_RoleSex;
    private RoleRoomType m_RoleType;
    /// <summary>
    /// -1 means no player is selected; DisableAct sets it back to this value.
    /// </summary>
    private int m_RolePos = -1;
    /// <summary>
    /// 是否是VIP
    /// </summary>
    private bool m_bIsVIP = false;
    /// <summary>
    /// VIP level
    /// </summary>
    private ushort m_nVIPLevel = 0;

    /// <summary>
    /// After DisableAct this reads None, and ActPos reads -1.
    /// </summary>
    public RoleRoomType ActType
    {
        get { return m_RoleType; }
    }

    public int ActPos
    {
        get { return m_RolePos; }
    }

    void OnInfocardBtnClick()
    {
        m_Control.RequestShowCard(m_RoleID);

        CloseSelf();
    }

    void OnAddFriendBtnClick()
    {
        m_Control.RequestAddFriend(m_RoleID, m_RoleName, (byte)m_RoleSex, m_bIsVIP, m_nVIPLevel);

        CloseSelf();
    }

    void OnAddBlackBtnClick()
    {
        m_Control.RequestAddBlack(m_RoleID, m_RoleName);

        CloseSelf();
    }

    void OnChatBtnClick()
    {
        m_Control.RequestChat(m_RoleID, m_RoleName);

        CloseSelf();
    }

    void OnKickBtnClick()
    {
        // Kick sends the seat type, position and ID stored by the last ClickPlayer call.
        m_Control.RequestKickPlayer(m_RoleType,m_RolePos,m_RoleID);

        CloseSelf();
    }

    void OnSetHostBtnClick()
    {
        // Set-host sends only the seat, with type and position narrowed to bytes.
        m_Control.RequestSetHost((byte)m_RoleType, (byte)m_RolePos);

        CloseSelf();
    }

    void OnAddToDanceGroupBtnClick()
    {
        m_Control.RequestAddToDanceGroup(m_RoleID);

        CloseSelf();
    }

    void OnCoupleBtnClick()
    {
        // The couple UI receives only the ID and name; the same-sex rule was applied when
        // ClickPlayer decided whether to show this button.
        CoupleApplyData Data = new CoupleApplyData();
        Data.m_RoleId = m_RoleID;
        Data.m_RoleName = m_RoleName;
        UIMgr.ShowUISync(UIFlag.ui_couple_apply, Data);

        CloseSelf();
    }

    //玩家被按下
    public void ClickPlayer(RoomPlayer playerInfo,bool bHost)
    {
        //保存的玩家ID
        m_RoleID = playerInfo.RoleID;

        //保存的玩家名字
        m_RoleName = playerInfo.RoleName;

        //保存的玩家性别
        m_RoleSex = playerInfo.RoleSex;

        //保存的玩家类型
        m_RoleType = playerInfo.RoleType;

        //保存的玩家位置
        m_RolePos = playerInfo.RolePos;

        //保存玩家是否是VIP
        m_bIsVIP = playerInfo.IsVIP;

        //保存玩家VIP等级
        m_nVIPLevel = playerInfo.VIPLevel;

        // A host can always kick. Setting a new host is offered only for a Dancer target, and not
        // in the room kinds named below.
        if (bHost)
        {
            //弹出踢出按钮
            m_KickBtn.SetActive(true);
            m_DisKickBtn.SetActive(false);

            if (playerInfo.RoleType == RoleRoomType.Dancer)
            {
                //变身大赛、VIP等待房或变身等待房不可设置房主
                if (RoomData.ClothEffectTransformID != 0 || RoomData.IsVIPWaitingRoom || RoomData.IsTransformWaitingRoom)
                {
                    m_SetHostBtn.SetActive(false);
                    m_DisSetHostBtn.SetActive(true);
                }
                else
                {
                    m_SetHostBtn.SetActive(true);
                    m_DisSetHostBtn.SetActive(false);
                }
            }
            else
            {
                m_DisSetHostBtn.SetActive(true);
                m_SetHostBtn.SetActive(false);
            }
        }
        else
        {
            //屏蔽设置为房主按钮
            m_DisSetHostBtn.SetActive(true);
            m_SetHostBtn.SetActive(false);


            // A non-host may kick only when they are VIP and the target is not the host, and the
            // target is either non-VIP or of lower VIP level; e.g. a viewer at VIP 5 can kick a
            // target at VIP 3 but not one at VIP 5.
            bool bKick = false;
            if (!playerInfo.IsHost && RoomData.Me.IsVIP)
            {
                if (playerInfo.IsVIP)
                {
                    bKick = RoomData.Me.VIPLevel > playerInfo.VIPLevel;
                }
                else
                {
                    bKick = true;
                }
            }

            //屏蔽踢出按钮
            m_DisKickBtn.SetActive(!bKick);
            m_KickBtn.SetActive(bKick);
        }

        //变身房间
        if (RoomData.RoomType == CreateRoomType.Fairy)
        {
            // In this room type the friend and black-list buttons are disabled, and the couple and
            // dance group buttons are hidden, whatever the relationships.
            m_DisAddFriendBtn.SetActive(true);
            m_AddFriendBtn.SetActive(false);
            m_DisAddBlackBtn.SetActive(true);
            m_AddBlackBtn.SetActive(false);
            m_CoupleBtn.gameObject.SetActive(false);
            m_AddToDanceGroupBtn.gameObject.SetActive(false);
        }
        else
        {
            //添加好友处理
            if (!FriendData.IsInFriendList(m_RoleID))
            {
                // In each pair, exactly one of the live and disabled buttons is active.
                m_AddFriendBtn.SetActive(true);
                m_DisAddFriendBtn.SetActive(false);
            }
            else
            {
                m_DisAddFriendBtn.SetActive(true);
                m_AddFriendBtn.SetActive(false);
            }

            //添加屏蔽处理
            if (!FriendData.IsInBlackList(m_RoleID))
            {
                m_AddBlackBtn.SetActive(true);
                m_DisAddBlackBtn.SetActive(false);
            }
            else
            {
                m_DisAddBlackBtn.SetActive(true);
                m_AddBlackBtn.SetActive(false);
            }

            //是否显示结婚按钮
            bool showCouple = true;

            // With the Homosexual switch off, the couple button is hidden for a same-sex target.
            // If the main player is missing, an error is logged and the button stays shown.
            if (!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Homosexual))
            {
                PlayerBase NewPlayer = CommonLogicData.MainPlayer;
                if (NewPlayer != null)
                {
                    Sex_Type eMySex = NewPlayer.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
                    if (eMySex == m_RoleSex)
                        showCouple = false;
                }
                else
                {
                    Debug.LogError("RoomUI_PlayerAction ClickPlayer, NewPlayer can not be null.");
                }
            }

            m_CoupleBtn.gameObject.SetActive(showCouple);

            m_AddToDanceGroupBtn.gameObject.SetActive(ShouldShowAddToDanceGroupBtn());
        }

        // The overlay is turned on only after all the buttons have been set.
        if(m_Blocking != null)
        {
            m_Blocking.SetActive(true);
        }
    }

    //取消按钮
    public void DisableAct()
    {
        // Sex and VIP fields are not reset; the next ClickPlayer overwrites them.
        m_RoleID = 0;
        m_RoleName = string.Empty;
        m_RoleType = RoleRoomType.None;
        m_RolePos = -1;
        if (m_Blocking != null)
        {
            m_Blocking.SetActive(false);
        }
    }


    //关闭自身
    void CloseSelf()
    {
        gameObject.SetActive(false);
        if (m_Blocking != null)
        {
            m_Blocking.SetActive(false);
        }
    }

    bool ShouldShowAddToDanceGroupBtn()
    {
        // Both are required: application authority in the player's dance group and a
        // LoadOverMyDanceInfo value above 0.
        return MyDanceGroupData.HasPower(AuthorityType.Auth_Application) &&
               MyDanceGroupData.LoadOverMyDanceInfo > 0;
    }
}
