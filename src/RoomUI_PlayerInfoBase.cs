/*
 * Shared base for room seat widgets. It keeps the seat's occupant, position and role type, builds
 * the popup action menu for another player, and loads the occupant's photo through a coroutine.
 * Derived seats supply popup placement through the two abstract properties and call LoadPhoto when
 * an occupant is set. OnDisable and LoadPhoto both call ClearPhoto first, so a running load is
 * stopped before a seat is hidden or refilled. Menu content depends on RoomData, friend lists and
 * dance group rights, all read at the moment the menu opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Logic.VIP;

public abstract class RoomUI_PlayerInfoBase : NetMonoBehaviour
{
    [SerializeField]
    protected RoomUI_Control m_RoomCtrl;
    [SerializeField]
    protected RoomUI_PopupMenu m_PopupMenu;

    // 头像
    [SerializeField]
    private Glob_UIPhoto mPhoto;
    /// <summary>
    /// Created on the first LoadPhoto and reused for every later load on this seat.
    /// </summary>
    private CoroutineHelper<RoomPlayer> m_PhotoCor;
    /// <summary>
    /// Role id of the photo being shown or loaded; ClearPhoto resets it to 0.
    /// </summary>
    private uint m_nPhotoId; // 头像id

    protected RoomPlayer m_RoomPlayer = null;
    protected int m_Pos = 0;// 玩家在所属类型下的真正位置
    //如果是房间类型改的，根据房间类型等于TeamColor或者dancer顺序
    protected RoleRoomType m_RoleRoomType = RoleRoomType.Audience;  // 当前玩家类型

    /// <summary>
    /// Derived seats compute the popup offsets from the seat position; both properties are read
    /// each time the menu opens.
    /// </summary>
    protected abstract Vector3 PopupMenuOffset { get; }
    protected abstract Vector3 PopupArrowPos { get; }

    private Vector3 m_vCachedPopupMenuPos = Vector3.zero;

    /// <summary>
    /// Stops any photo load and releases the image before the base class handles the disable.
    /// </summary>
    protected override void OnDisable() {
        // 先将头像置为空
        this.ClearPhoto();

        base.OnDisable();
    }

    /// <summary>
    /// Host-only seat toggle: Close sends flag 0, Off sends 1 and any other state sends 0. The
    /// request skips the host's own seat, and Fairy rooms send the newer message.
    /// </summary>
    protected void SetOffOnRequest() {
        if (RoomData.IsHost) {
            if (m_RoomPlayer == null || m_RoomPlayer != RoomData.Me) {
                RoomPosState state = RoomData.GetRoomPosState(m_RoleRoomType, m_Pos);
                byte flag = 0;
                if (state == RoomPosState.Close) flag = 0;
                else if (state == RoomPosState.Off) flag = 1;

                if (RoomData.RoomType == CreateRoomType.Fairy) {
                    PrideLor.Client.Network.NetworkMgr.SendMsg(new GameMsg_C2S_NewChangeRoomPosState() {
                        m_nRoleRoomType = (byte)m_RoleRoomType,
                        m_nRoleRoomPos = (byte)m_Pos,
                        m_nRoomPosState = flag
                    });
                } else {
                    PrideLor.Client.Network.NetworkMgr.SendMsg(new GameMsg_C2S_ChangeRoomPosState() {
                        m_nRoleRoomType = (byte)m_RoleRoomType,
                        m_nRoleRoomPos = (byte)m_Pos,
                        m_nRoomPosState = flag
                    });
                }
            }
        }
    }

    /// <summary>
    /// Requests the invite list from the controller when one is assigned.
    /// </summary>
    private void Invite(){
        if (this.m_RoomCtrl != null){
            m_RoomCtrl.RequestGetInviteList();
        }
    }

    /// <summary>
    /// Each call toggles the menu. The menu opens only for an occupied seat that is not the local
    /// player. Both lists are rebuilt on every opening, so they reflect current RoomData.
    /// </summary>
    private void PopupChildMenus() {
        if (m_PopupMenu != null && m_RoomPlayer != null && m_RoomPlayer != RoomData.Me) {
            bool isShow = !m_PopupMenu.gameObject.activeSelf;
            m_PopupMenu.gameObject.SetActive(isShow);
            if (isShow){
                m_PopupMenu.Show(m_RoomPlayer, PopupMenuOffset, PopupArrowPos, BuildShowMenuList(), BuildDisableMenuList());
            }
        }
    }

    /// <summary>
    /// Starts from a copy of CommonDef.FullRoomMenu, so removals leave the shared list unchanged.
    /// Remove on an absent entry does nothing.
    /// </summary>
    private List<RoomMenuType> BuildShowMenuList() {
        List<RoomMenuType> menuList = new List<RoomMenuType>(CommonDef.FullRoomMenu);
        // 仙女房隐藏情侣、加入舞团、聊天
        if (PrideLor.Client.Logic.Room.RoomData.RoomType == CreateRoomType.Fairy) {
            menuList.Remove(RoomMenuType.Couple);
            menuList.Remove(RoomMenuType.AddToDanceGroup);
            menuList.Remove(RoomMenuType.Chat);
        } else if (m_RoomPlayer != null) {
            // 判断主人setting是否屏蔽同性玩家房间菜单
            if (!PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(PrideLor.Client.Common.FunctionSwitch.Homosexual) && PrideLor.Client.Logic.CommonLogic.GetMainPlayerSexType() == m_RoomPlayer.RoleSex) {
                menuList.Remove(RoomMenuType.Couple);
            }

            // Adding a player to a dance group needs application rights and loaded dance info;
            // otherwise the entry is removed.
            if (!MyDanceGroupData.HasPower(AuthorityType.Auth_Application) || MyDanceGroupData.LoadOverMyDanceInfo <= 0) {
                menuList.Remove(RoomMenuType.AddToDanceGroup);
            }
        }

        // VIP候机室、换装间，隐藏踢人
        if (PrideLor.Client.Logic.Room.RoomData.IsVIPWaitingRoom || PrideLor.Client.Logic.Room.RoomData.IsTransformWaitingRoom) {
            menuList.Remove(RoomMenuType.Kick);
        }

        return menuList;
    }

    /// <summary>
    /// Builds the greyed-out entries. It reads m_RoomPlayer without a null check and is called only
    /// from PopupChildMenus, which has already checked for an occupant. Kick can be added twice,
    /// and InitAllMenu treats that the same as once.
    /// </summary>
    private List<RoomMenuType> BuildDisableMenuList() {
        List<RoomMenuType> disableList = new List<RoomMenuType>();

        if (!PrideLor.Client.Logic.Room.RoomData.IsHost) {
            disableList.Add(RoomMenuType.Interaction);
            disableList.Add(RoomMenuType.Kick);
        }else {
            // A host may kick only a dancer, and only while ClothEffectTransformID is 0.
            if (m_RoomPlayer.RoleType != RoleRoomType.Dancer || RoomData.ClothEffectTransformID != 0) {
                disableList.Add(RoomMenuType.Kick);
            }
        }

        if (PrideLor.Client.Logic.Room.RoomData.RoomType == CreateRoomType.Fairy) {
            disableList.Add(RoomMenuType.AddFriend);
            disableList.Add(RoomMenuType.AddBlack);
        } else {
            uint lUid = m_RoomPlayer.RoleID;
            if (!PrideLor.Client.Logic.Room.RoomData.IsHost) {
                disableList.Add(RoomMenuType.Kick);
            }

            if (FriendData.IsInFriendList(lUid)) {
                disableList.Add(RoomMenuType.AddFriend);
            }

            if (FriendData.IsInBlackList(lUid)) {
                disableList.Add(RoomMenuType.AddBlack);
            }
        }

        // Chat is greyed out when either the target or the local player has a nonzero m_ItemIndex.
        if (m_RoomPlayer.m_ItemIndex > 0 || PrideLor.Client.Logic.Room.RoomData.Me.m_ItemIndex > 0) {
            disableList.Add(RoomMenuType.Chat);
        }
        return disableList;
    }

    /// <summary>
    /// Clears the current photo before starting, so only the newest request keeps running.
    /// </summary>
    protected void LoadPhoto(RoomPlayer roomPlayer) {
        // 先将头像置为空
        this.ClearPhoto();

        // 设置玩家头像
        if (m_PhotoCor == null) {
            m_PhotoCor = new CoroutineHelper<RoomPlayer>(MainCoroutine.mainCoroutine, SetPhoto);
        }

        m_PhotoCor.StartCoroutine(roomPlayer, true);
    }

    /// <summary>
    /// Advances the photo loader one step per frame until it finishes. Without a photo widget it
    /// just waits one frame.
    /// </summary>
    private IEnumerator SetPhoto(RoomPlayer roomPlayer) {
        // 头像id
        m_nPhotoId = roomPlayer.RoleID;

        // 角色性别
        bool isBoy = roomPlayer.RoleSex == Sex_Type.Male;

        if (mPhoto != null)
        {
            // 设置头像
            IEnumerator itor = mPhoto.LoadPhoto(roomPlayer.RoleID, roomPlayer.RoleSex, PhotoType.RoomListenUI);

            // 等待头像设置事情
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Can run with no load in progress; each step is skipped when its object is missing.
    /// </summary>
    protected void ClearPhoto() {
        if (m_PhotoCor != null) {
            m_PhotoCor.StopCoroutine();
        }
        if (mPhoto != null) {
            mPhoto.ReleasePhoto();
        }
        m_nPhotoId = 0;
    }
}
