/*
 * Popup for an incoming carpool invite. It shows the inviter and vehicle name and counts down from
 * 30 seconds. The invite comes from the window data and is answered to the server with accept or
 * decline. When the countdown runs out, a decline is sent automatically. Accepting first stops the
 * main player's auto-move, pose and photo mode.
 */
using UnityEngine;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Vehicle;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Prefab;


public class Vehicle_ReceiveWnd : UIWnd
{
    [SerializeField]
    private UILabel m_LabelPlayerName;
    [SerializeField]
    private UILabel m_LabelVehicleName;
    [SerializeField]
    private UILabel m_LabelCountDown;
    private VehicleInviteInfo m_InviteInfo;
    /// <summary>
    /// Seconds left to answer. Update lowers it every frame, and InitInviteInfo resets it to 30
    /// only when an invite is present.
    /// </summary>
    private float m_fCountDownTime = 30.0f;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_vehiclereceive; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_InviteInfo = (VehicleInviteInfo)wndData.ExData;
        }

        InitInviteInfo();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {     
        base.OnHideWnd();
    }

    void Update()
    {
        m_fCountDownTime -= Time.deltaTime;
        // The label is refreshed on every 15th frame, not every frame.
        if ((Time.frameCount % 15) == 0)
        {
            SetCountDown(m_fCountDownTime);
        }
    }

    private void InitInviteInfo()
    {
        if (m_InviteInfo != null)
        {
            m_LabelPlayerName.text = m_InviteInfo.m_strInviteName;
            string vehicleName = string.Empty;
            VehicleInfo vinfo = VehicleMgr.GetVehicleInfoByID(m_InviteInfo.m_nVehicleID);
            if (vinfo != null)
            {
                vehicleName = vinfo.m_strVehicleName;
            }
            // The vehicle name falls back to empty when the ID is not found.
            m_LabelVehicleName.text = SystemTips.GetTipsContent("Vehicle_InviteTips", string.Empty, vehicleName);
            m_fCountDownTime = 30.0f;
        } 
    }

    private void SetCountDown(float cdTime)
    {
        // The cast truncates toward zero and 1 is added. For example, 29.4 shows 30, 0.5 shows 01,
        // and -1.5 gives 0, which still shows as 00. The decline branch is reached only once the
        // cast gives -2 or less.
        int time = (int)cdTime + 1;
        if (time >= 0)
        {
            // D2 pads to two digits, so 5 shows as 05.
            m_LabelCountDown.text = SystemTips.GetTipsContent("Vehicle_InviteCD", string.Empty, time.ToString("D2"));
        }
        else
        {
            m_LabelCountDown.text = SystemTips.GetTipsContent("Vehicle_InviteCD", string.Empty, "00");

            AnswerInvite(false);
            UIMgr.HideUI(UIID);
        }
    }

    private void AnswerInvite(bool agree)
    {
        // Without invite data, nothing is sent, though callers still hide the window.
        if (m_InviteInfo != null)
        {
            GameMsg_C2S_ReplyCarpoolVehicle inviteMsg = new GameMsg_C2S_ReplyCarpoolVehicle();
            inviteMsg.m_bAccept = agree;
            inviteMsg.m_nInviterID = m_InviteInfo.m_nInviteID;
            inviteMsg.m_nVehicleID = m_InviteInfo.m_nVehicleID;
            inviteMsg.m_nSceneID = m_InviteInfo.m_nSceneID;
            NetworkMgr.SendMsg(inviteMsg);
        }
    }

    private void OnClickCancelBtn()
    {
        AnswerInvite(false);
        UIMgr.HideUI(UIID);
    }

    private void OnClickConfirmBtn()
    {
        // Auto-move, pose and photo mode are ended before accepting, so the player is free to
        // board the vehicle.
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.MovementMotor != null)
        {
            player.MovementMotor.StopAutoMove();
        }

        if (AmusementData.m_MePoseID != 0)
        {
            AmusementMgr.RequestStopPose();                                                                      
        }

        if (AmusementData.IsPhotoMode)
        {
            AmusementMgr.ShowPhotoMode(false);                                                                       
        }

        AnswerInvite(true);
        UIMgr.HideUI(UIID);
    }

    private void OnClickInfoBtn()
    {
        if (m_InviteInfo != null)
        {
            MainLogic.RequestViewInfocard(m_InviteInfo.m_nInviteID);
        }
    }
}
