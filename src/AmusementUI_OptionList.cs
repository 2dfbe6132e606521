/*
 * Shows a pop-up menu of actions for one selected player in an amusement room. ShowOptionList
 * stores the player, activates the menu, builds the set of allowed options and then places the
 * menu beside the target transform. SetOptions first fills the host-only button list from that set
 * and removes what it used, so the general list shows only the rest. Each list's background is
 * scaled to its option count, and its visible buttons are restacked. Each click handler sends a
 * request through MainLogic, UIMgr or the control for the stored player and then hides the menu.
 */
#region using

using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

#endregion

public class AmusementUI_OptionList : MonoBehaviour
{
    /// <summary>
    /// Set only by ShowOptionList with a non-null player. The click handlers and IsCanAddCouple
    /// read it, so ShowOptionList must run before any of them.
    /// </summary>
    private AmusementPlayer m_PlayerInfo;

    [SerializeField]
    private AmusementUI_Control m_Control;

    [SerializeField]
    private Vector3 m_v3Offset = Vector3.zero;

    [SerializeField]
    private UIGrid    grid;

    [SerializeField]
    private int m_OptionHeight = 54;

    [SerializeField]
    private int m_BgMinHeight = 24;

    [SerializeField]
    private Transform m_BottonRightTran;

    [SerializeField]
    private Transform m_BackgroundTran;

    [SerializeField]
    private Transform m_OptionParentTran;

    [SerializeField]
    private Camera m_Camera;

    [SerializeField] private List<AmusementButtonItem> m_AmusementButtonItemList;

    [SerializeField] private List<AmusementButtonItem> m_AmusementButtonItemList2;

    [SerializeField]
    private UIGrid m_HostGrid;

    [SerializeField]
    private GameObject m_HostButtonGridObj;

    [SerializeField]
    private Transform m_HostBackground;

    public void ShowOptionList(Transform targetTran, AmusementPlayer player)
    {
        // A null player changes nothing, so the menu keeps whatever visibility and content it
        // already had.
        if (player != null)
        {
            m_PlayerInfo = player;

            // The menu is activated before SetOptions because ResetButtonPosition reads
            // isActiveAndEnabled, and that is false for every button while the menu object is
            // inactive.
            gameObject.SetActive(true);

            SetOptions();

            // Positioning comes after SetOptions because SetOptionPosition reads the background
            // height that RefreshAppointUI has just written.
            SetOptionPosition(targetTran);
        }

    }

    public void HideObject()
    {
        gameObject.SetActive(false);
        // Hiding also tells the control to release the guest item that was selected when the menu
        // opened.
        m_Control.ReleaseSelectGuestItem();
    }


    private void SetOptions()
    {
        // The host button block is shown or hidden as a whole by room role, before any single
        // button is set up.
        m_HostButtonGridObj.SetActive(AmusementData.m_IsHost);
        List<AmusementOption> options = GetAmusementOptionList(AmusementData.m_IsHost);
        AmusementButtonItem item = null;

        int optionCount = 0;

        // The host block is only rebuilt outside catwalk mode. In catwalk mode
        // GetAmusementOptionList adds no host-only options, so there is nothing to put in it.
        if (!m_Control.IsCatWalk
            && AmusementData.m_IsHost
            && null != m_AmusementButtonItemList2)
        {
            for (var i = m_AmusementButtonItemList2.Count - 1; i >= 0; i--)
            {
                item = m_AmusementButtonItemList2[i];
                if (item != null)
                {
                    // The status is set before the option is removed, so the host button still
                    // sees its own option and becomes active.
                    SetButtonStatus(item, options, item.ItemAmusementOption);
                    if (options.Contains(item.ItemAmusementOption))
                    {
                        optionCount++;

                        //已计入主持人菜单，从列表中移除
                        options.Remove(item.ItemAmusementOption);
                    }

                }
            }

            // The host background is sized by the host options actually present, for example 2
            // options give 2*54+24 = 132 with the default field values.
            RefreshAppointUI(m_HostBackground, optionCount);

            // The host buttons are sorted and stacked against the host grid's cell height.
            ResetButtonPosition(m_AmusementButtonItemList2, m_HostGrid);
        }

        //剩余的就是主持人菜单之外的
        optionCount = options.Count;

        if (null != m_AmusementButtonItemList)
        {
            for (var i = m_AmusementButtonItemList.Count - 1; i >= 0; i--)
            {
                item = m_AmusementButtonItemList[i];
                if (item != null)
                {
                    // Any general button whose option was taken by the host block, or was never
                    // offered, ends up inactive here.
                    SetButtonStatus(item, options, item.ItemAmusementOption);
                }
            }

            RefreshAppointUI(m_BackgroundTran, optionCount);

            ResetButtonPosition(m_AmusementButtonItemList, grid);
        }

    }

    private void ResetButtonPosition(List<AmusementButtonItem> buttonItem, UIGrid nGrid)
    {
        // The row spacing comes from the grid's cellHeight, not from m_OptionHeight.
        float buttonHeight = nGrid.cellHeight;

        Vector3 vPos = Vector3.zero;

        //排序
        buttonItem.Sort((a, b) => a.ItemAmusementOption.CompareTo(b.ItemAmusementOption));
        // The list is sorted in place by the enum value, so the serialized order changes. The
        // counter advances only on active buttons, so hidden ones leave no gap: the third active
        // button lands at y = -2 * cellHeight.
        int order = 0;
        for (var i = 0; i < buttonItem.Count; i++)
        {
            //只调整激活的
            if (buttonItem[i].isActiveAndEnabled)
            {
                vPos = buttonItem[i].transform.localPosition;
                vPos.y = -buttonHeight * order;
                buttonItem[i].transform.localPosition = vPos;

                //只对激活的item计数
                order += 1;
            }

        }
    }

    private void RefreshAppointUI(Transform transf, int length)
    {
        Vector3 vScale = transf.localScale;
        // Only the y scale changes, to rows times option height plus a minimum. For example 6
        // options give 6*54+24 = 348 with the default field values.
        vScale.y = length * m_OptionHeight + m_BgMinHeight;
        transf.localScale = vScale;
    }

    private void SetButtonStatus(AmusementButtonItem buttonItem, List<AmusementOption> options, AmusementOption selectOption)
    {
        if (options.Contains(selectOption))
        {
            // Interaction is the only option that can be shown but disabled. If the main player is
            // not found among the guests, IsEnable keeps its previous value.
            if (selectOption == AmusementOption.Interaction)
            {
                AmusementPlayer playerInfo = AmusementData.GetAmusementGuestById(CommonLogicData.MainPlayerID);
                if (playerInfo != null)
                {
                    //如果自己是忙碌中或者正在下坐 禁用互动
                    if (playerInfo.IsBusy() || AmusementData.m_IsPickUping)
                    {
                        buttonItem.IsEnable = false;
                    }
                    else
                    {
                        buttonItem.IsEnable = true;
                    }
                }
            }
            buttonItem.gameObject.SetActive(true);
        }
        else
        {
            // Options not in the list deactivate their button entirely rather than disabling it.
            buttonItem.gameObject.SetActive(false);
        }
    }

    private List<AmusementOption> GetAmusementOptionList(bool isHost)
    {
        // View card, add friend, blacklist and chat are always offered. Couple depends on
        // IsCanAddCouple, and the rest are offered only outside catwalk mode, with kick and
        // set-host reserved for the host.
        var retList = new List<AmusementOption>();
        retList.Add(AmusementOption.ViewCard);
        retList.Add(AmusementOption.AddFriend);
        retList.Add(AmusementOption.AddBlacklist);
        retList.Add(AmusementOption.Chat);

        //可否显示情侣选项
        if (IsCanAddCouple())
        {
            retList.Add(AmusementOption.AddCouple);
        }

        if (!m_Control.IsCatWalk)
        {
            retList.Add(AmusementOption.Interaction);

            if (ShouldShowAddToDanceGroupBtn())
            {
                retList.Add(AmusementOption.AddToDanceGroup);
            }

            //选项只有主持人才有
            if (isHost)
            {
                retList.Add(AmusementOption.KickPlayer);

                //如果有服饰变身效果 或 是VIP房间 则不显示交出主持人选项
                if (AmusementData.m_ClothEffectTransformID == 0 && !StaticData.AmusementMgr.IsVIPRoom(AmusementData.m_SceneId))
                { 
				    retList.Add(AmusementOption.SetHost);
                }
            }
        }

        return retList;

    }

    /// <summary>
    /// 检测可否显示菜单上的与对方CP的选项
    /// </summary>
    private bool IsCanAddCouple()
    {
        // Returns false only when the same-sex function switch is off and both players have the
        // same sex. In every other case the couple option is offered.
        bool showAddCoupleToggle = true;
        //功能开关未开启时，不允许相同性别相恋
        if (!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Homosexual) && AmusementData.m_MeInfo.m_RoleSex == m_PlayerInfo.m_RoleSex)
        {
            showAddCoupleToggle = false;
        }

        return showAddCoupleToggle;
    }

    //设置菜单位置
    private void SetOptionPosition(Transform targetTran)
    {
        // The background's y scale is the menu height in parent-local units, as set by
        // RefreshAppointUI. It is used below to find the menu's bottom edge.
        var v3OptionBg = m_BackgroundTran.localScale;

        //转向菜单对应的Panle面板位置  仅仅x位置发生一定偏移
        m_OptionParentTran.parent.transform.position = new Vector3(targetTran.transform.position.x + m_v3Offset.x, targetTran.transform.position.y, m_OptionParentTran.transform.parent.position.z);

        //菜单中心位置 和 目标位置重合
        Vector3 v3Pos = m_OptionParentTran.localPosition;
        // The menu's local y is copied from the target's local y, so the two only line up when
        // they share the same local space.
        v3Pos.y = targetTran.localPosition.y;
        Vector3 v3LocalPos = v3Pos;

        //菜单位置转世界坐标
        Vector3 v3WorldPos = m_OptionParentTran.parent.TransformPoint(v3LocalPos);

        //世界坐标转屏幕坐标
        Vector3 v3ScreenPos = m_Camera.WorldToScreenPoint(v3WorldPos);

        //计算菜单的下边界坐标
        Vector3 v3BottomLocalPos = v3LocalPos - new Vector3(0, v3OptionBg.y, 0);
        // The bottom edge is the menu position moved down by the full background height, then
        // converted to world space and then to screen space.
        Vector3 v3BottomWorldPos = m_OptionParentTran.parent.TransformPoint(v3BottomLocalPos);
        Vector3 v3BottomScreenPos = m_Camera.WorldToScreenPoint(v3BottomWorldPos);

        //右下角边界
        Vector3 v3RightBottomScreenPos = m_Camera.WorldToScreenPoint(m_BottonRightTran.position);

        // If the bottom edge falls below the bottom-right marker, the menu is raised by the
        // gap, bringing its bottom edge to the marker's screen y.
        if (v3BottomScreenPos.y < v3RightBottomScreenPos.y)
        {
            //取差 调整经坐标
            v3ScreenPos = v3ScreenPos + new Vector3(0, v3RightBottomScreenPos.y - v3BottomScreenPos.y, 0);
            // The screen point keeps the z that WorldToScreenPoint produced, so converting back
            // lands at the same depth before mapping into parent-local space.
            v3WorldPos = m_Camera.ScreenToWorldPoint(v3ScreenPos);
            v3LocalPos = m_OptionParentTran.parent.InverseTransformPoint(v3WorldPos);      //世界坐标转本地坐标
        }

        // Only y is written back. The x comes from moving the parent to the target, and z stays as
        // it was.
        Vector3 v3FinalOptionLocalPos = m_OptionParentTran.localPosition;
        v3FinalOptionLocalPos.y = v3LocalPos.y;
        m_OptionParentTran.localPosition = v3FinalOptionLocalPos;

        Vector3 targetTranPos = targetTran.position;//目标物体的world坐标
        targetTranPos.z = 0f;
    }

    private bool ShouldShowAddToDanceGroupBtn()
    {
        // The dance group option needs both the application authority and a loaded dance group
        // info value above zero.
        return MyDanceGroupData.HasPower(AuthorityType.Auth_Application) &&
               MyDanceGroupData.LoadOverMyDanceInfo > 0;
    }

    private void OnClickViewCardBtn()
    {
        MainLogic.RequestViewInfocard(m_PlayerInfo.m_RoleId);
        HideObject();
    }

    private void OnClickAddFriendBtn()
    {
        // The friend request carries role id, name and sex. The blacklist request below sends only
        // id and name.
        MainLogic.RequestAddFriend(new FriendInfo() { m_nRoleID = m_PlayerInfo.m_RoleId, m_strRoleName = m_PlayerInfo.m_RoleName, m_nSex = m_PlayerInfo.m_RoleSex,});

        HideObject();
    }

    private void OnClickAddCoupleBtn()
    {
        var coupleApplyData = new CoupleApplyData();
        coupleApplyData.m_RoleId = m_PlayerInfo.m_RoleId;
        coupleApplyData.m_RoleName = m_PlayerInfo.m_RoleName;

        // The couple apply window receives the target's id and name as its open parameter.
        UIMgr.ShowUISync(UIFlag.ui_couple_apply, coupleApplyData);

        HideObject();

    }

    private void OnClickAddBlackBtn()
    {
         MainLogic.RequestForbidFriend(new FriendInfo() { m_nRoleID = m_PlayerInfo.m_RoleId, m_strRoleName = m_PlayerInfo.m_RoleName });

        HideObject();
    }

    private void OnClickChatBtn()
    {
        var chatWndParam = new ChatWndParam();
        chatWndParam.m_RoleId = m_PlayerInfo.m_RoleId;
        chatWndParam.m_Name = m_PlayerInfo.m_RoleName;
        // The chat window opens on the private channel addressed to the selected player.
        chatWndParam.m_Channel = ChatChannel.Private;

        UIMgr.ShowUISync(UIFlag.ui_chat, chatWndParam);

        HideObject();
    }

    private void OnClickSetHostBtn()
    {
        // Host transfer, kick, dance group invite and interaction are delegated to the control
        // with the stored player.
        m_Control.RequestSetHost(m_PlayerInfo.m_RoleId);
        HideObject();
    }

    private void OnClickKickBtn()
    {
        m_Control.RequestKickPlayer(m_PlayerInfo.m_RoleId);

        HideObject();
    }

    private void OnClickAddToDanceGroupBtn()
    {
        m_Control.RequestAddToDanceGroup(m_PlayerInfo.m_RoleId);
        HideObject();
    }

    private void OnClickInteractionBtn()
    {
        m_Control.OpenInteractionUI(m_PlayerInfo);

        HideObject();
    }

}
