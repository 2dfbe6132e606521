/*
 * Holds the auto-match choice: a song mode for normal rooms or a lantern zone for lantern rooms.
 * PrepareMatchApply stores the room type and sets the default, after which list items call
 * ChooseMode or ChooseZone to store a value, update its label and close the list.
 * OnApplyClickEvent sends the mode or zone request through LobbyUI_Ctrl according to the stored
 * room type, and LobbyUI_DFindRoom reads the same Mode, ZoneID and ZoneName.
 */
using UnityEngine;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;

public class LobbyUI_DMatchApply : MonoBehaviour
{
    [SerializeField]
	private LobbyUI_Ctrl m_LobbyMgr = null;
    [SerializeField]
    private LobbyUI_DMatchModeList m_ModeList;
	[SerializeField]
	private LobbyUI_DMatchZoneList m_ZoneList; //区域列表
    [SerializeField]
    private UILabel m_ModeLabel;
	[SerializeField]
	private UILabel m_ZoneLabel;
	[SerializeField]
	private PlayMakerFSM m_FsmMode;
	[SerializeField]
	private PlayMakerFSM m_FsmZone;
	[SerializeField]
	private GameObject m_GoModeChoose;
	[SerializeField]
	private GameObject m_GoZoneChoose;

    private SongMode mMode = SongMode.None;
	private byte m_nLanternZoneID;
    private string mModeName = string.Empty;
	private string m_strLanternZoneName = string.Empty;
	private LobbyRoomType m_RoomType = LobbyRoomType.None;

    public string ModeName
    {
        get { return this.mModeName; }
    }

    public SongMode Mode
    {
        get { return this.mMode; }
    }

	public string ZoneName
	{
		get { return m_strLanternZoneName; }
	}

	public byte ZoneID
	{
		get {return m_nLanternZoneID;}
	}

    // 特色舞种选择按钮
    private void OnChangeClickEvent()
    {
        m_ModeList.OpenModeList(this.mMode);
    }


    // 申请匹配按钮
    private void OnApplyClickEvent()
    {
		// With room type None, either before PrepareMatchApply or after cancel, neither branch
		// runs and the panel stays open.
		if (m_RoomType == LobbyRoomType.NormalRoom)
		{
			m_LobbyMgr.RequestApplyMatch(this.mMode);
			this.gameObject.SetActive(false);
			m_ModeList.SetPanelState(false);
		}
		else if (m_RoomType == LobbyRoomType.LanternRoom)
		{
			m_LobbyMgr.RequestApplyLanternMatch(this.m_nLanternZoneID);
			this.gameObject.SetActive(false);
			m_ZoneList.SetPanelState(false);
		}
    }

    // 取消匹配按钮
    private void OnCancelClickEvent()
    {
		// Clearing the type makes apply do nothing until PrepareMatchApply runs again.
		m_RoomType = LobbyRoomType.None;
        this.gameObject.SetActive(false);
        m_ModeList.SetPanelState(false);
		m_ZoneList.SetPanelState(false);
    }

    // 模式选择列表选择模式后回调
    public void ChooseMode(SongMode mode, string modeName)
    {
        this.mMode = mode;
        this.mModeName = modeName;
        this.m_ModeLabel.text = this.mModeName;

        CloseModeList();
    }

	/// <summary>
	/// 选择区域选择器回调
	/// </summary>
	/// <param name="zoneID"></param>
	public void ChooseZone(byte zoneID,string zoneName)
	{
		this.m_nLanternZoneID = zoneID;
		this.m_strLanternZoneName = zoneName;
		this.m_ZoneLabel.text = zoneName;
		CloseZoneList();
	}

    // 准备匹配
    public void PrepareMatchApply(LobbyRoomType roomType)
    {
		m_RoomType = roomType;
		// 普通房间走模式选择
		if (roomType == LobbyRoomType.NormalRoom)
		{
			m_GoModeChoose.SetActive(true);
			m_GoZoneChoose.SetActive(false);
			// The default is SongMode.None shown with the all-modes text.
			this.mMode = SongMode.None;
			this.mModeName = SystemTips.GetTipsContent("All_AllMode");
			this.m_ModeLabel.text = this.mModeName;
		}
		else if (roomType == LobbyRoomType.LanternRoom)
		{
			m_GoModeChoose.SetActive(false);
			m_GoZoneChoose.SetActive(true);
			//默认选择当前所在的区域
			m_nLanternZoneID = LanternData.m_MyBestZone;
			// If no brief info exists for that zone, the ID still changes but the name and label
			// keep the previous name, empty on first use.
			LanternInstanceZoneBriefInfo zoneInfo = LanternData.GetZoneBriefInfoByIndex(LanternData.m_MyBestZone);
			if(zoneInfo != null)
			{
				m_strLanternZoneName = zoneInfo.m_ZoneName;
			}
			m_ZoneLabel.text = m_strLanternZoneName;
		}

    }

    // 关闭模式列表
    private void CloseModeList()
    {
        // Sends the OnClick event to the mode state machine; what closes the list is up to that
        // machine's states.
        m_FsmMode.Fsm.Event("OnClick");
    }

	/// <summary>
	/// 关闭区域
	/// </summary>
	private void CloseZoneList()
	{
		m_FsmZone.Fsm.Event("OnClick");
	}
}
