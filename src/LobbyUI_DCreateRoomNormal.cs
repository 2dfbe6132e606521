/*
 * Builds and sends a normal room-creation request in which the player picks a room scene from a
 * type list. PrepareCreate resets the chosen scene ID to 0, fills the default name, clears the
 * password, rebuilds the type list and refreshes the dock. Clicking a type item records its scene
 * ID and enables the confirm button only if CanCreateRoom allows that scene, and OnConfirmClick
 * sends the stored scene ID with the request. Only the normal room type sends anything here;
 * cancel clears the type list before hiding the dialog.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.VIP;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.ThemeCheck;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using static PrideLor.Client.Data.StaticData;

//增加大舞台和vip的

//恋爱舞厅-大厅-房间-创建房间
public class LobbyUI_DCreateRoomNormal : MonoBehaviour
{
    [SerializeField]
	private Camera		m_MyCamera = null;	    // UI Camera
	
	
	[SerializeField]
	private UIInput m_RoomName = null;
	[SerializeField]
	private UIInput m_RoomPwd = null;

	[SerializeField]
	private Transform m_NewGuideConfirmDock = null;
	[SerializeField]
	private Transform m_NewGuideConfirmTL = null;
	[SerializeField]
	private Transform m_NewGuideConfirmBR = null;

    [SerializeField]
    private UIGridElemDock m_Dock = null;
    [SerializeField]
    private UIImageButton m_goSureBtn = null;
    [SerializeField]
    private WaitRoomHall_typeList m_TypeList = null;


	private LobbyRoomType m_RoomType;
    private LobbyUI_Ctrl m_LobbyUI_Control = null;
    private int m_SceneID = 0;

    private void OnConfirmClick()
    {
        CreateRoomType roomType = CreateRoomType.Normal;
        if (!CommonFunc.HasChinese(m_RoomPwd.text))
        {
            if (m_RoomType == LobbyRoomType.NormalRoom)
            {
                GameMsg_C2S_CreateRoom msg_CreateRoom = new GameMsg_C2S_CreateRoom();
                msg_CreateRoom.m_strRoomName = m_RoomName.text;
                msg_CreateRoom.m_strRoomPwd = m_RoomPwd.text;
                //新手，强制创建新手房间
                if (!NewGuideData.m_GuideStepComplete && NewGuideData.m_NewGuideStep ==
                    NewGuideStep.HaveADance)
                {
                    // While the new-player guide is unfinished and at the HaveADance step, the
                    // request is sent as ProcGuide whatever scene was chosen.
                    roomType = CreateRoomType.ProcGuide;
                }

                msg_CreateRoom.m_nRoomType = (byte)roomType; ;

                msg_CreateRoom.m_nPhoneOS = (byte)CommonValue.PhoneOS;

                msg_CreateRoom.m_sceneId = m_SceneID; //房间场景传给服务器

                NetworkMgr.SendMsg(msg_CreateRoom);

                GlobalFunc.SendUmengEventName("ApplyActiveRoom");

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
        // The list is cleared on every cancel and rebuilt by InitTypeList in the next
        // PrepareCreate.
        m_TypeList.ClearTypeList();
        this.gameObject.SetActive(false);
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
        // Resetting to 0 keeps a scene chosen in an earlier opening from being sent when the
        // player confirms without picking one.
        m_SceneID = 0;
		m_RoomType = roomType;
        m_LobbyUI_Control = control;
		
        if(m_RoomName != null)
            m_RoomName.text = SystemTips.GetTipsContent("CreateRoom_DefaultName");
        if(m_RoomPwd != null)
		    m_RoomPwd.text = string.Empty;

        m_TypeList.InitTypeList();
        m_Dock.Refresh();

        if (!NewGuideData.m_GuideStepComplete && NewGuideData.m_NewGuideStep ==
            NewGuideStep.HaveADance && m_LobbyUI_Control != null)
        {
            m_LobbyUI_Control.ShowNewGuideArrow();
        }
	}

	//选择回调
	private void OnClickRoomType(GameObject go)
	{
        if (go != null)
        {
            WaitRoomHall_typeItem item = go.GetComponent<WaitRoomHall_typeItem>();
            if (item != null)
            {
                m_SceneID = item.m_SceneID; //选择场景
                if(m_goSureBtn != null)
                {
                    m_goSureBtn.isEnabled = CanCreateRoom(item.m_SceneInfo); //type theme 或vip
                }
            }
        }
	}

    //type theme 或vip
    private bool CanCreateRoom(VIPRoomDataInfo data)
    {
        bool ret = true;
        // The theme check wins over the VIP rank: a theme scene is judged only by CreateRoom
        // power, and a scene that is neither theme nor ranked stays allowed.
        if(TransfomrInfoMgr.IsThemeWaitRoom(data.m_SceneID))
        {
            ret = new ThemeCheckBase().GetHasPowerCount(EClothEffectPower.CreateRoom) > 0;
        }
        else if(data.m_vipRank > 0)
        {
            // VIP must be valid and its level at least the scene rank: level 3 against rank 4
            // gives 3 < 4, negated to false, so the button is disabled, while level 4 or higher
            // enables it.
            ret = VIPData.Instance.VIPInfo.m_bValid && 
                !(VIPData.Instance.VIPInfo.m_nLevel < data.m_vipRank);
        }
        return ret;
    }
}
