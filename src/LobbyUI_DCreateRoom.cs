/*
 * Builds and sends a room-creation request from a dialog with name and password fields.
 * PrepareCreate must run before the dialog is used: it records the room type and lobby controller,
 * fills the default name, clears the password and shows the theme checkbox only for normal rooms
 * when CanCreateThemeRoom allows it. OnConfirmClick then sends either a normal or theme request or
 * a lantern request, while OnCancelClick hides the dialog and steps the lantern guide back; both
 * finish with a guide-arrow broadcast.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.ThemeCheck;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;

//恋爱舞厅-大厅-房间-创建房间
public class LobbyUI_DCreateRoom : MonoBehaviour
{
	[SerializeField]
	private Camera		m_MyCamera = null;	    // UI Camera
	
	
	[SerializeField]
	private UIInput m_RoomName = null;
	[SerializeField]
	private UIInput m_RoomPwd = null;

    [SerializeField]
    private UICheckbox m_CreateThemeCheck = null;
	
	
	public string RoomName
	{
		get { return m_RoomName.text; }
	}
	
	public string RoomPwd
	{
		get { return m_RoomPwd.text; }
	}

    [SerializeField]
    private Transform m_NewGuideConfirmDock = null;
    [SerializeField]
    private Transform m_NewGuideConfirmTL = null;
    [SerializeField]
    private Transform m_NewGuideConfirmBR = null;

	private LobbyRoomType m_RoomType;
    private LobbyUI_Ctrl m_LobbyUI_Control = null;

    private void OnConfirmClick()
    {
        CreateRoomType roomType = CreateRoomType.Normal;
        // A password that CommonFunc.HasChinese flags sends nothing and shows the
        // Login_RegChinesePwd tip instead; the name field is not checked.
        if (!CommonFunc.HasChinese(m_RoomPwd.text))
        {
            // Only the normal and lantern room types send a request; any other type reaches only
            // the broadcast below.
            if (m_RoomType == LobbyRoomType.NormalRoom)
            {
                GameMsg_C2S_CreateRoom msg_CreateRoom = new GameMsg_C2S_CreateRoom();
                msg_CreateRoom.m_strRoomName = m_RoomName.text;
                msg_CreateRoom.m_strRoomPwd = m_RoomPwd.text;
                // The theme box shows only to a player who may create theme rooms.
                if (m_CreateThemeCheck.isChecked)
                {
                    roomType = CreateRoomType.Theme;
                }
                // roomType stays Normal unless the theme box is ticked, so an unticked or hidden
                // box sends Normal.
                msg_CreateRoom.m_nRoomType = (byte)roomType; ;

                msg_CreateRoom.m_nPhoneOS = (byte)CommonValue.PhoneOS;

                NetworkMgr.SendMsg(msg_CreateRoom);

                GlobalFunc.SendUmengEventName("ApplyActiveRoom");

            }
            else if (m_RoomType == LobbyRoomType.LanternRoom)
            {
                GameMsg_C2S_CreateLanternRoom msg_create = new GameMsg_C2S_CreateLanternRoom();
                msg_create.m_strRoomName    = m_RoomName.text;
                msg_create.m_strRoomPwd     = m_RoomPwd.text;
                msg_create.m_nRoomType      = (byte)CreateRoomType.Lantern;
                msg_create.m_nPhoneOS       = (byte)CommonValue.PhoneOS;

                NetworkMgr.SendMsg(msg_create);
            }
        }
        else
        {
            string tipInfo = SystemTips.GetTipsContent("Login_RegChinesePwd");
            TipsBoxMgr.ShowOKTipsBox(tipInfo, null);
        }
        //后台请求创建房间，如果成功才销毁
        Messenger.Broadcast("NewGuide_ShowGuideArrow_LobbyCreate");
    }

    private void OnCancelClick(GameObject obj)
    {
        this.gameObject.SetActive(false);
        // m_LobbyUI_Control is null until PrepareCreate receives a controller, and the lantern
        // guide manager may also be absent, so both are checked before stepping back.
        if(m_LobbyUI_Control != null && m_LobbyUI_Control.LanternGuideMgr != null)
        {
            m_LobbyUI_Control.LanternGuideMgr.Go2PrevGuide(LanternGuideSmallStep.CreateRoom);
        }
        Messenger.Broadcast("LantrenGuide_ShowGuideArrow_LobbyCreate");
    }
	
	// 准备创建房间页面
	// roomType: 房间类型
	public void PrepareCreate(LobbyRoomType roomType, LobbyUI_Ctrl control)
	{
		m_RoomType = roomType;
        m_LobbyUI_Control = control;
		
        m_RoomName.text = SystemTips.GetTipsContent("CreateRoom_DefaultName");
		m_RoomPwd.text = string.Empty;

        if (roomType == LobbyRoomType.NormalRoom)
        {
            // Clearing the tick before setting visibility means a box hidden from a player without
            // the power still reads unticked in OnConfirmClick.
            m_CreateThemeCheck.isChecked = false;

            bool isShow = CanCreateThemeRoom();
            m_CreateThemeCheck.gameObject.SetActive( isShow );
        }
        else if(roomType == LobbyRoomType.LanternRoom)
        {
            m_CreateThemeCheck.gameObject.SetActive(false);
        }

        if (!NewGuideData.m_GuideStepComplete && NewGuideData.m_NewGuideStep == NewGuideStep.HaveADance && m_LobbyUI_Control != null)
        {
            m_LobbyUI_Control.ShowNewGuideArrow();
        }
	}

    private bool CanCreateThemeRoom()
    {
        // A new ThemeCheckBase is made on each call and asked how many CreateRoom powers the
        // player holds; any count above zero allows theme rooms.
        ThemeCheckBase checkbase = new ThemeCheckBase();
        int powerCount = checkbase.GetHasPowerCount(EClothEffectPower.CreateRoom);
        return powerCount > 0;
    }

}
