/*
 * Drives one seat in the room's player list. SetPlayerInfo fills the seat with an occupant's name,
 * team, sex, VIP badge, host or ready marker and photo. SetOffOn turns it into an empty seat whose
 * open or closed state is shown and, for the host, can be toggled. The owning RoomUI_PlayerList
 * passes itself in, and its popup offsets are scaled by this seat's position so the shared popup
 * menu lines up with the row. Room-wide facts such as host status and the Fairy room type are read
 * from RoomData on every call, so a seat must be set up again after they change.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Room;

public class RoomUI_PlayerInfo : RoomUI_PlayerInfoBase {
    [SerializeField]
    private GameObject m_TeamBgObj;
    [SerializeField]
    private SelectLabel m_TeamName;
    [SerializeField]
    private SelectSprite m_TeamSpr;
    [SerializeField]
    private UILabel m_PlayerName;
    [SerializeField]
    private SelectSprite m_Sex;
    [SerializeField]
    private UISprite m_Vip;
    [SerializeField]
    private UISprite m_SpriteHost;
    [SerializeField]
    private GameObject m_IsReady;
    [SerializeField]
    private GameObject m_OffOnBtn;
    [SerializeField]
    private SelectSprite m_OffOnSprite;
    [SerializeField]
    private GameObject m_Info;
    [SerializeField]
    private GameObject m_OffOnRoot;
    [SerializeField]
    private SelectLabel m_OffOnLbl;
    [SerializeField]
    private UIImageButton m_InviteBtn;

    private RoomUI_PlayerList m_RoomPlayerList = null;

    /// <summary>
    /// Scales the list's vertical offset by the seat index: with an inner offset of (20, -60) and
    /// m_Pos 2, the menu moves by (20, -120, 0). The offset is zero until SetPlayerInfo has
    /// supplied the list.
    /// </summary>
    protected override Vector3 PopupMenuOffset {
        get {
            Vector3 offset = Vector3.zero;
            if (m_RoomPlayerList != null) {
                Vector3 innerOffset = m_RoomPlayerList.PopupMenuOffset;
                offset = new Vector3(innerOffset.x, innerOffset.y * m_Pos, 0.0f);
            }

            return offset;
        }
    }

    /// <summary>
    /// Folds both components of the list's arrow offset into one height: x 10, y -60 and m_Pos 2
    /// give (0, -110, 0). Show in the popup uses only the y value.
    /// </summary>
    protected override Vector3 PopupArrowPos {
        get {
            Vector3 pos = Vector3.zero;
            if (m_RoomPlayerList != null) {
                Vector3 innerOffset = m_RoomPlayerList.PopupArrowOffset;
                pos = (innerOffset.x + innerOffset.y * m_Pos) * Vector3.up;
            }

            return pos;
        }
    }

    /// <summary>
    /// Keeps the popup closed at start, so the first toggle in PopupChildMenus opens it rather than
    /// closing it.
    /// </summary>
    void Start() {
        if (m_PopupMenu != null) {
            m_PopupMenu.gameObject.SetActive(false);
        }
    }

    //数据为玩家类型，位置为真正位置，玩家数据类，玩家父类
    public void SetPlayerInfo(RoomPlayer player, int pos, RoleRoomType type, RoomUI_PlayerList roomPlayerList) {
        // m_Pos, m_RoleRoomType and the list reference must be set before the popup properties or
        // a position-state request read them.
        m_Pos = pos;
        m_RoleRoomType = type;
        m_RoomPlayerList = roomPlayerList;
        // False shows the occupant info group and hides the empty-seat group.
        SetInviteActive(false);

        m_RoomPlayer = player;

        m_PlayerName.text = player.RoleName;
        // Team visuals are hidden in Fairy rooms and for players with no team colour.
        bool isActive = PrideLor.Client.Logic.Room.RoomData.RoomType != CreateRoomType.Fairy && player.TeamColor != RoomTeamColor.NONE;
        m_TeamBgObj.SetActive(isActive);
        m_TeamSpr.gameObject.SetActive(isActive);
        m_TeamName.gameObject.SetActive(isActive);
        if (PrideLor.Client.Logic.Room.RoomData.RoomType != CreateRoomType.Fairy) {
            // The team colour value is used directly as both the label and sprite index, so those
            // entries follow the enum order.
            m_TeamName.SetText((byte)player.TeamColor);
            m_TeamSpr.SetSprite((int)player.TeamColor);
            m_OffOnLbl.gameObject.SetActive(true);
        } else {
            m_InviteBtn.isEnabled = false;
            m_OffOnLbl.gameObject.SetActive(false);
        }

        // Male picks sprite index 0; any other sex picks 1.
        int iCulture = player.RoleSex == Sex_Type.Male ? 0 : 1;
        m_Sex.SetSprite(iCulture);
        //设置VIP图片
        m_Vip.spriteName = PrideLor.Client.Logic.VIP.VIPData.GetVIPSpriteName(player.IsVIP, player.VIPLevel);
        // The scale is looked up from the newly chosen sprite name, so it has to come after the
        // spriteName assignment.
        m_Vip.cachedTransform.localScale = GlobalFunc.SpriteScale(m_Vip.atlas, m_Vip.spriteName);
        // A host never shows the ready marker. Other players show it only when Ready and not
        // seated as audience.
        if (player.IsHost) {
            m_SpriteHost.gameObject.SetActive(true);
            m_IsReady.SetActive(false);
        } else {
            m_SpriteHost.gameObject.SetActive(false);
            m_IsReady.SetActive(player.RoleState == RoleRoomState.Ready && type != RoleRoomType.Audience);
        }

        // Starts the photo load last; LoadPhoto first stops any earlier load for this seat.
        LoadPhoto(player);
    }

    /// <summary>
    /// Sets up the slot as an empty seat and clears m_RoomPlayer.
    /// </summary>
    public void SetOffOn(int pos, RoleRoomType type, RoomPosState state) {
        // Clearing m_RoomPlayer makes SetReady ignore this seat and keeps the base popup from
        // opening when the seat is clicked.
        m_RoomPlayer = null;
        m_Pos = pos;
        m_RoleRoomType = type;
        // Only the host gets a pressable invite button, and only on an Off seat outside a Fairy
        // room.
        bool canClick = state == RoomPosState.Off && PrideLor.Client.Logic.Room.RoomData.RoomType != CreateRoomType.Fairy;
        if (PrideLor.Client.Logic.Room.RoomData.IsHost) {
            m_InviteBtn.isEnabled = canClick;
        }else {
            m_InviteBtn.isEnabled = false;
        }
        // Off maps to sprite and label index 0; every other state maps to 1.
        int iState = state == RoomPosState.Off ? 0 : 1;
        m_OffOnSprite.SetSprite(iState);
        m_OffOnLbl.SetText(iState);
        m_OffOnLbl.gameObject.SetActive(PrideLor.Client.Logic.Room.RoomData.RoomType != CreateRoomType.Fairy);
        SetInviteActive(true);
    }

    /// <summary>
    /// Refreshes an empty seat's open or closed look from a network state byte, using the same
    /// invite rule as SetOffOn. It leaves m_RoomPlayer and the visible group unchanged.
    /// </summary>
    public void SetOffOnState(byte state) {
        bool canClick = state == (byte)RoomPosState.Off && PrideLor.Client.Logic.Room.RoomData.RoomType != CreateRoomType.Fairy;
        if (PrideLor.Client.Logic.Room.RoomData.IsHost) {
            m_InviteBtn.isEnabled = canClick;
        }else {
            m_InviteBtn.isEnabled = false;
        }
        int iState = state == (byte)RoomPosState.Off ? 0 : 1;
        m_OffOnSprite.SetSprite(iState);
        m_OffOnLbl.SetText(iState);
        m_OffOnLbl.gameObject.SetActive(PrideLor.Client.Logic.Room.RoomData.RoomType != CreateRoomType.Fairy);
    }

    /// <summary>
    /// Lets the host toggle any seat other than their own. A Close state sends flag 0, an Off state
    /// sends 1 and any other state sends 0. Fairy rooms use the newer message type with the same
    /// fields.
    /// </summary>
    private void SetOffOnRequest() {
        if (PrideLor.Client.Logic.Room.RoomData.IsHost) {
            if (m_RoomPlayer == null || m_RoomPlayer != PrideLor.Client.Logic.Room.RoomData.Me) {
                RoomPosState state = PrideLor.Client.Logic.Room.RoomData.GetRoomPosState(m_RoleRoomType, m_Pos);
                byte flag = 0;
                if (state == RoomPosState.Close) flag = 0;
                else if (state == RoomPosState.Off) flag = 1;

                if (PrideLor.Client.Logic.Room.RoomData.RoomType == CreateRoomType.Fairy) {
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
    /// Switches between the empty-seat and occupant groups; in both cases the toggle button is
    /// shown only to the host.
    /// </summary>
    private void SetInviteActive(bool isActive) {
        this.m_OffOnRoot.SetActive(isActive);
        this.m_Info.SetActive(!isActive);
        this.m_OffOnBtn.SetActive(PrideLor.Client.Logic.Room.RoomData.IsHost);
    }

    /// <summary>
    /// Ready updates are ignored for empty seats and for the host.
    /// </summary>
    public void SetReady(bool isReady) {
        if (m_RoomPlayer != null && !m_RoomPlayer.IsHost) {
            m_IsReady.SetActive(isReady);
        }
    }

    /// <summary>
    /// index selects both the team label text and the team sprite.
    /// </summary>
    public void SetTeam(int index) {
        m_TeamName.SetText(index);
        m_TeamSpr.SetSprite(index);
    }

    /// <summary>
    /// Asks the room controller for the invite list and does nothing when no controller is
    /// assigned.
    /// </summary>
    private void Invite(){
        if (this.m_RoomCtrl != null){
            m_RoomCtrl.RequestGetInviteList();
        }
    }
}
