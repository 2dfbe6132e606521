/*
 * Find-room panel with three searches: by room number, by dance mode for normal rooms and by zone
 * for lantern rooms. The mode and zone come from the shared LobbyUI_DMatchApply, which
 * PrepareCreate sets up for the room type while showing only the matching chooser, and every
 * search is handed to LobbyUI_Ctrl. Each search and the close button hide this panel and disable
 * the popup list panels.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

public class LobbyUI_DFindRoom : MonoBehaviour
{
    [SerializeField]
    private LobbyUI_Ctrl       lobbyUI_Ctrl;
    [SerializeField]
    private LobbyUI_DMatchApply lobbyUI_DMatchApply;
	[SerializeField]
	private UIInput roomNumLabel; //房间号

	[SerializeField]
	private LobbyUI_DMatchModeList m_ModelList; //选择特色舞种列表
	[SerializeField]
	private LobbyUI_DMatchZoneList m_ZonelList; //选择区域列表

	[SerializeField]
	private GameObject m_GoModeChoose;
	[SerializeField]
	private GameObject m_GoZoneChoose;

    private bool                m_InputRoomId = false;

    private void OnModeFindClickEvent()
    {
        // Both references must be set in the scene; otherwise the error is logged and the panel
        // stays open.
        if (lobbyUI_Ctrl == null || lobbyUI_DMatchApply == null)
        {
            Debug.LogError("lobbyUI_Ctrl or lobbyUI_DMatchApply can not be null!");
            return;
        }

        lobbyUI_Ctrl.OnModeChecked(lobbyUI_DMatchApply.Mode);
        this.gameObject.SetActive(false);
        m_ModelList.SetPanelState(false);
    }

	/// <summary>
	/// 区域点击回调
	/// </summary>
	private void OnZoneFindClickEvent()
	{
		if (lobbyUI_Ctrl == null || lobbyUI_DMatchApply == null)
		{
			Debug.LogError("lobbyUI_Ctrl or lobbyUI_DMatchApply can not be null!");
			return;
		}

		lobbyUI_Ctrl.OnSeachRoomByZoneID(lobbyUI_DMatchApply.ZoneID,lobbyUI_DMatchApply.ZoneName);
		this.gameObject.SetActive(false);
		m_ZonelList.SetPanelState(false);
	}

    void Update()
    {
        // StartInput raises the flag; once the input loses focus FinishInput runs a single time,
        // since it clears the flag.
        if (m_InputRoomId && !roomNumLabel.selected)
        {
            FinishInput();
        }
    }

    private void StartInput()
    {
        m_InputRoomId = true;
    }
	
    private void FinishInput()
    {
        m_InputRoomId = false;
        if (!String.IsNullOrEmpty(roomNumLabel.text))
        {
            UInt32 roomID = 0;
            // Text that is not a whole number in UInt32 range, such as "12a", "-5" or
            // "4294967296", is blanked; empty text is left alone.
            bool numFlag = UInt32.TryParse(roomNumLabel.text, out roomID);
            if (!numFlag)
            {
                roomNumLabel.text = String.Empty;
            }
        }
    }
    
	private void OnIdFindClickEvent()
	{
        if (!String.IsNullOrEmpty(roomNumLabel.text))
        {
            UInt32 roomID = 0;
            try
            {
                // If conversion throws, the warning is logged and roomID stays 0, which is still
                // passed to OnFindRoomById before the panel closes.
                roomID = System.Convert.ToUInt32(roomNumLabel.text);
            }
            catch (System.FormatException fex)
            {
                Debug.LogWarning("Pleas input number! " + fex.ToString());
            }
            catch (System.Exception ex)
            {
                Debug.LogWarning(ex.ToString());
            }
            
            lobbyUI_Ctrl.OnFindRoomById(roomID);
            this.gameObject.SetActive(false);
            m_ModelList.SetPanelState(false);
            m_ZonelList.SetPanelState(false);
        }
	}

	private void OnCloseClickEvent()
	{
		this.gameObject.SetActive(false);
        m_ModelList.SetPanelState(false);
		m_ZonelList.SetPanelState(false);
	}

	// 准备创建房间页面
	// roomType: 房间类型
	public void PrepareCreate(LobbyRoomType roomType)
	{
        // The default "001" converts to room ID 1.
        this.roomNumLabel.text = "001";
        lobbyUI_DMatchApply.PrepareMatchApply(roomType);

		m_GoModeChoose.SetActive((roomType == LobbyRoomType.NormalRoom)); // 普通房间用模式，灯谜用区域
		m_GoZoneChoose.SetActive((roomType == LobbyRoomType.LanternRoom));
	}


}
