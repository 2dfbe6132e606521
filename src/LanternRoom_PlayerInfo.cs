/*
 * Shows one seat of a lantern room's player list. A filled seat shows the occupant's name, host
 * and ready marks, sex icon, crystal figures, ten-times count and current stage; an empty seat
 * shows invite and open/close controls. LanternRoom_PlayerList calls SetPlayerInfo for occupied
 * seats and SetOffOn for empty ones, then SetReady or SetOffOnState when a single seat changes.
 * The owning list is kept so the popup menu and arrow positions can be derived from its offsets
 * and this seat's position. SetInviteActive switches between the info node and the option node, so
 * only one of the two views is visible at a time.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

public class LanternRoom_PlayerInfo : RoomUI_PlayerInfoBase
{
    [SerializeField]
    private UILabel m_LabelName = null;
    [SerializeField]
    private UILabel m_LabelVit = null;
    [SerializeField]
    private UILabel m_LabelTenTime = null;
    [SerializeField]
    private UILabel m_LabelStage = null;
    [SerializeField]
    private UISprite m_SpriteHost = null;
    [SerializeField]
    private UISprite m_SpriteBoySex = null;
    [SerializeField]
    private UISprite m_SpriteGirlSex = null;
    [SerializeField]
    private GameObject m_ReadyNode = null;
    [SerializeField]
    private GameObject m_InfoNode = null;
    [SerializeField]
    private GameObject m_OptNode = null;
    [SerializeField]
    private UIImageButton m_InviteBtn = null;
    [SerializeField]
    private GameObject m_OffOnBtn = null;
    [SerializeField]
    private SelectSprite m_OffOnSprite = null;
    [SerializeField]
    private SelectLabel m_OffOnLbl = null;

    /// <summary>
    /// Set by SetPlayerInfo. Until then, and for seats only ever filled through SetOffOn, both
    /// popup offsets are zero.
    /// </summary>
    private LanternRoom_PlayerList m_LanternRoomPlayerList = null;

    /// <summary>
    /// Takes the list's base offset, multiplies only its y by the seat position and drops z; base
    /// (10, -50, 5) at position 2 gives (10, -100, 0).
    /// </summary>
    protected override UnityEngine.Vector3 PopupMenuOffset{
        get {
            Vector3 vPopupMenuOffset = Vector3.zero;
            if( null != m_LanternRoomPlayerList )    {
                Vector3 vPopupMenuOffsetBase = m_LanternRoomPlayerList.PopupMenuOffset;
                vPopupMenuOffset = new Vector3( vPopupMenuOffsetBase.x, vPopupMenuOffsetBase.y * m_Pos, 0) ;
            }
            return vPopupMenuOffset;
        }
    }

    /// <summary>
    /// Arrow height is x plus y per seat position along the up axis; offset (20, -40) at position 1
    /// gives (0, -20, 0).
    /// </summary>
    protected override UnityEngine.Vector3 PopupArrowPos{
        get {
            Vector3 vPopupArrowPos = Vector3.zero;
            if( null != m_LanternRoomPlayerList )    {
                Vector3 vPopupArrowOffset = m_LanternRoomPlayerList.PopupArrowOffset;
                vPopupArrowPos = ( vPopupArrowOffset.x + vPopupArrowOffset.y*m_Pos) * Vector3.up;
            }
            return vPopupArrowPos;
        }
    }

    /// <summary>
    /// Position and role type are copied first so the popup properties and base class see this
    /// occupant. The seat is then wiped and switched to the info view before any field is written,
    /// so no value from an earlier occupant remains.
    /// </summary>
    public void SetPlayerInfo(RoomPlayer roomPlayer, LanternRoom_PlayerList lanternPlayerList)
    {
		m_RoomPlayer = roomPlayer;
        m_LanternRoomPlayerList = lanternPlayerList;
        m_Pos              = roomPlayer.RolePos;
        m_RoleRoomType     = roomPlayer.RoleType;
        ClearPlayerInfo();
        SetInviteActive( false );
        // A role ID of 0 counts as no player: the seat stays cleared and only an error is logged.
        if (roomPlayer.RoleID != 0)
        {
            m_LabelName.text = roomPlayer.RoleName;
            m_SpriteHost.gameObject.SetActive(roomPlayer.IsHost);
			// SetReady reads m_RoomPlayer, so it must run after the assignment at the top of this
			// method.
			SetReady();
            if (roomPlayer.m_LanternInfo != null)
            {
                m_LabelVit.text = SystemTips.GetTipsContent("LanternVit", new string[] { string.Empty, roomPlayer.m_LanternInfo.m_nCurCrystalCount.ToString(), roomPlayer.m_LanternInfo.m_nMaxCrystalCount.ToString() });
                // A free ten-times use takes precedence over the paid count in the label.
                if (roomPlayer.m_LanternInfo.m_nFreeTenCount > 0)
                {
                    m_LabelTenTime.text = SystemTips.GetTipsContent("LanternTenTimeFree");
                }
                else
                {
                    m_LabelTenTime.text = roomPlayer.m_LanternInfo.m_nTenCount.ToString();
                }
            }
            else
            {
                // Without lantern info, the same random-mode text fills all three figure labels.
                string str = SystemTips.GetTipsContent("Room_ModeRandom");
                m_LabelVit.text = str;
                m_LabelTenTime.text = str;
                m_LabelStage.text = str;
            }
            PrideLor.Client.Network.Lantern.LanternInstanceZoneBriefInfo zoneBriefInfo = LanternData.GetZoneBriefInfoByIndex(roomPlayer.m_LanternInfo.m_nCurZoneID);
            if (zoneBriefInfo != null)
            {
                // The stage ID is folded into 1..18: ID 20 gives 2, and ID 36 gives 0, which is
                // shown as 18.
                byte stageIndex = (byte)(roomPlayer.m_LanternInfo.m_nCurStageID % 18);
                if (stageIndex == 0)
                {
                    stageIndex = 18;
                }
                m_LabelStage.text = SystemTips.GetTipsContent("LanternRoomStage", new string[] { string.Empty, zoneBriefInfo.m_ZoneName, stageIndex.ToString() });
            }
            else
            {
                m_LabelStage.text = SystemTips.GetTipsContent("All_Unknow");
                Debug.LogError("Can NOT get Lantern Stage Info !");
            }

            // Any sex other than Male shows the girl icon.
            bool isMale = (roomPlayer.RoleSex == Sex_Type.Male);
            m_SpriteBoySex.gameObject.SetActive(isMale);
            m_SpriteGirlSex.gameObject.SetActive(!isMale);
            LoadPhoto(roomPlayer);
        }
        else
        {
            Debug.LogError("Player ID can NOT be 0 !");
        }
    }

    public void ClearPlayerInfo()
    {
        // Stops coroutines this component started, so work begun for an earlier occupant cannot
        // finish into a reused seat.
        StopAllCoroutines();
        m_LabelName.text = string.Empty;
        m_LabelVit.text = string.Empty;
        m_LabelTenTime.text = string.Empty;
        m_LabelStage.text = string.Empty;
        m_SpriteHost.gameObject.SetActive(false);
        m_SpriteBoySex.gameObject.SetActive(false);
        m_SpriteGirlSex.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows an empty seat and drops the player reference. The invite button is usable only by the
    /// host, and only when the seat is Open.
    /// </summary>
    public void SetOffOn(int pos, RoomPosState state, RoleRoomType roleType)
    {
        m_RoomPlayer       = null;
        m_Pos              = pos;
        m_RoleRoomType     = roleType;
        if (RoomData.IsHost)
        {
            m_InviteBtn.isEnabled = ( state == RoomPosState.Open);
        }
        else
        {
            m_InviteBtn.isEnabled = false;
        }      
        // Close maps to label selection 0; any other state maps to 1.
        int selState = (byte)state == (byte)RoomPosState.Close ? 0 : 1;
        m_OffOnLbl.SetText(selState);
        SetInviteActive( true );
    }

    /// <summary>
    /// The host never shows the ready mark, and other players show it only in the Ready state. It
    /// reads m_RoomPlayer, so it applies only to occupied seats.
    /// </summary>
    public void SetReady()
    {
        if (m_RoomPlayer.IsHost)
        {
            m_ReadyNode.SetActive(false);
        }
        else
        {
            m_ReadyNode.SetActive(m_RoomPlayer.RoleState == RoleRoomState.Ready);
        }
    }

    /// <summary>
    /// Here the invite button is enabled when the slot is not closed. This matches SetOffOn,
    /// which enables it when the slot is open.
    /// </summary>
    public void SetOffOnState(byte state)
    {
        bool isClose = state == (byte)RoomPosState.Close;
        if (RoomData.IsHost)
        {
            m_InviteBtn.isEnabled = !isClose;
        }
        else
        {
            m_InviteBtn.isEnabled = false;
        }
        // Sprite and label use the same index: 0 when closed, 1 otherwise.
        m_OffOnSprite.SetSprite(isClose ? 0 : 1);
        m_OffOnLbl.SetText(isClose ? 0 : 1);
    }

    /// <summary>
    /// True shows the empty-seat options and false shows the player info. The open/close button is
    /// shown whenever the local player is host, in either view.
    /// </summary>
    private void SetInviteActive( bool isActive )    {
        m_InfoNode.SetActive(!isActive);
        m_OptNode.SetActive(isActive);
        m_OffOnBtn.SetActive( RoomData.IsHost );
    }

}
