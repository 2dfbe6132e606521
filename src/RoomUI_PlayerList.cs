/*
 * Lays out the room's seat list as two tabs of four dancer seats and four audience seats. Each
 * seat is filled from RoomData as either an occupant or an empty seat. Network handlers send
 * per-seat open/closed and ready updates straight to the matching RoomUI_PlayerInfo, while
 * ShowPlayerTab redraws a whole tab. The class also serves the popup menu and arrow offsets that
 * each seat scales by its index.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.DanceGroup;

public class RoomUI_PlayerList : NetMonoBehaviour {
    [SerializeField]
    private RoomUI_PlayerInfo[] m_Players;
    [SerializeField]
    private RoomUI_PlayerInfo[] m_Observers;
    [SerializeField]
    private UILabel m_PlayerPercent;
    [SerializeField]
    private GameObject m_PlayersRoot;
    [SerializeField]
    private GameObject m_ObserversRoot;
    [SerializeField]
    private GameObject m_CheckBtnRoot;
    [SerializeField]
    private Vector3 m_vPopupMenuOffset = Vector3.zero;
    [SerializeField]
    private Vector3 m_vPopupArrowOffset = Vector3.zero;

    /// <summary>
    /// Set only by ShowPlayer, including when it is called with false, so ShowPlayerTab redraws
    /// whichever tab was last chosen there.
    /// </summary>
    private bool m_DancerTabChecked = true;
    public Vector3 PopupMenuOffset {
        get { return m_vPopupMenuOffset; }
    }

    public Vector3 PopupArrowOffset {
        get { return m_vPopupArrowOffset; }
    }

    /// <summary>
    /// Hides the tab toggle in Fairy rooms, so the dancer tab, which starts checked, stays the one
    /// shown.
    /// </summary>
    void Awake() {
        this.m_CheckBtnRoot.SetActive(!(PrideLor.Client.Logic.Room.RoomData.RoomType == CreateRoomType.Fairy));
    }

    /// <summary>
    /// 显示跳舞者
    /// </summary>
    /// <param name="isChecked"></param>
    private void ShowPlayer(bool isChecked) {
        this.m_DancerTabChecked = isChecked;
        if (isChecked){
            this.m_PlayersRoot.SetActive(true);
            this.m_ObserversRoot.SetActive(false);

            int nCount = 0;
            // Loops over positions 0 to 3, so m_Players needs at least four entries.
            for (int i = 0; i < 4; i++){
                RoomPlayer info = PrideLor.Client.Logic.Room.RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                if (info != null) {
                    nCount++;
                    this.m_Players[i].SetPlayerInfo(info, i, RoleRoomType.Dancer, this);
                }else {
                    RoomPosState state = PrideLor.Client.Logic.Room.RoomData.GetRoomPosState(RoleRoomType.Dancer, i);
                    this.m_Players[i].SetOffOn(i, RoleRoomType.Dancer, state);
                }
            }

            // Audience seats are only counted here. The label shows the total of both groups, for
            // example 3 dancers and 2 audience give 5/MaxCapacity.
            int nObCount = 0;
            for (int i = 0; i < 4; i++){
                RoomPlayer info = PrideLor.Client.Logic.Room.RoomData.GetPlayerInfoByPos(RoleRoomType.Audience, i);
                if (info != null) {
                    nObCount++;
                }
            }
            this.m_PlayerPercent.text = string.Format("{0}/{1}", nCount + nObCount, PrideLor.Client.Logic.Room.RoomData.MaxCapacity);
        }
    }

    /**
    *  @brief    显示观察者
    */
    private void ShowObserver(bool isChecked) {
        if (isChecked){
            this.m_PlayersRoot.SetActive(false);
            this.m_ObserversRoot.SetActive(true);

            int nCount = 0;
            for (int i = 0; i < 4; i++){
                RoomPlayer info = PrideLor.Client.Logic.Room.RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                if (info != null) {
                    nCount++;
                }
            }

            int nObCount = 0;
            for (int i = 0; i < 4; i++){
                RoomPlayer info = PrideLor.Client.Logic.Room.RoomData.GetPlayerInfoByPos(RoleRoomType.Audience, i);
                if (info != null){
                    nObCount++;
                    this.m_Observers[i].SetPlayerInfo(info, i, RoleRoomType.Audience, this);
                }else {
                    RoomPosState state = PrideLor.Client.Logic.Room.RoomData.GetRoomPosState(RoleRoomType.Audience, i);
                    this.m_Observers[i].SetOffOn(i, RoleRoomType.Audience, state);
                }
            }
            // On this tab the total is shown against the fixed 8 rather than RoomData.MaxCapacity.
            this.m_PlayerPercent.text = string.Format("{0}/{1}", nCount + nObCount, 8);
        }
    }

    /// <summary>
    /// Any role type other than Audience is routed to the dancer seats; pos must be a valid index
    /// into that array.
    /// </summary>
    public void SetOffOn(int pos, byte roomType, byte state) {
        if (roomType == (byte)RoleRoomType.Audience) {
            this.m_Observers[pos].SetOffOnState(state);
        } else {
            this.m_Players[pos].SetOffOnState(state);
        }
    }

    /// <summary>
    /// Only dancers have ready flags; updates for other role types are dropped.
    /// </summary>
    public void SetReadyState(int pos, byte roleType, byte state) {
        if (roleType == (byte)RoleRoomType.Dancer) {
            this.m_Players[pos].SetReady(state == (byte)RoleRoomState.Ready);
        }
    }

    public void ShowPlayerTab() {
        if (this.m_DancerTabChecked) {
            this.ShowPlayer(true);
        } else {
            this.ShowObserver(true);
        }
    }
}
