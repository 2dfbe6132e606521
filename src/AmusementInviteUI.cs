/*
 * Drives three small amusement UI pieces. AmusementInvite_Control shows a room invitation with a
 * 30-second countdown and sends an accept or decline for the room, either when a button is pressed
 * or when time runs out. AmusementPhotoModeCamCtrl turns single-finger drags into camera yaw or
 * pitch and two-finger pinches into a player scale change. AmusementUI_ChangeInfo edits the room
 * name and password and passes them to the room control after checking the password.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Invitee;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using UnityEngine;

public class AmusementInvite_Control : UIWnd
{
    [SerializeField]
    private UILabel m_RoleName    = null;
    [SerializeField]
    private UILabel m_RoomInfo    = null;
    [SerializeField]
    private UILabel m_TimeRemain  = null;

    private AmusementInviteData m_InviteData    = null;
    private float               m_Time          = 30;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_amusementinvite;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            // The invite data is read only when the window data carries it; otherwise the previous
            // invite stays in place.
            m_InviteData = (AmusementInviteData)wndData.ExData;
            InitInviteInfo();
        }
        base.OnShowWnd(wndData);
    }

    void Update()
    {
        m_Time -= Time.deltaTime;
        // Truncating to whole seconds means the invite is declined once under one second remains,
        // so the label counts down from 29 to 01.
        int tempTime = (int)m_Time;
        if (tempTime <= 0)
        {
            ResponseInvite(false);
        }
        else
        {
            // D2 pads to two digits, so 5 seconds shows as "00:05".
            m_TimeRemain.text = "00:" + tempTime.ToString("D2");
        }
    }

    private void InitInviteInfo()
    {
        if (m_InviteData == null)
        {
            Debug.Log("Init Invite Info Error: data is null");
            return;
        }
        m_Time = 30;
        m_TimeRemain.text = "00:30";
        // The room id is padded to three digits and joined to the name, for example id 7 gives
        // "007" followed by the name.
        m_RoomInfo.text = m_InviteData.m_RoomID.ToString("D3") + m_InviteData.m_RoomName;
        m_RoleName.text = m_InviteData.m_RoleName;
        ushort vipLevel = 0;
        // The name color uses level 0 unless the inviter is a VIP with a level above zero.
        if (m_InviteData.m_IsVIP && m_InviteData.m_VIPLevel > 0)
        {
            vipLevel = m_InviteData.m_VIPLevel;
        }
        m_RoleName.color = VIPData.GetVIPNameColor(vipLevel);
    }

    private void OnClickInfoBtn()
    {
        MainLogic.RequestViewInfocard(m_InviteData.m_RoleID);
    }

    private void OnConfirmClick()
    {
        ResponseInvite(true);
    }

    private void OnClickCancelBtn()
    {
        ResponseInvite(false);
    }

    private void ResponseInvite(bool accept)
    {
        // Both the buttons and the timeout go through here, so a response is sent and the window
        // hidden exactly once per path.
        NetworkMgr.SendMsg(new GameMsg_C2S_AmusementInviteResponse()
        {
            m_bAccept = accept,
            m_nRoomID = m_InviteData.m_RoomID
        });
        UIMgr.HideUI(UIID);
    }
}

public class AmusementPhotoModeCamCtrl : MonoBehaviour
{
    private float mCamRotationSide;
    private float mCamRotationUp;
    private Transform mCamCtrl;
    private Transform mCamTrans;
    /// <summary>
    /// Pixel distances that map to one full rotation step: a 900-pixel horizontal drag turns 180
    /// degrees, and a 1500-pixel vertical drag pitches 180 degrees.
    /// </summary>
    private Vector2 m_TouchArea = new Vector2(900, 1500);
    private Vector2 mRotationAngle = new Vector2(180f, 180f);
    private Vector2 mPosition = Vector2.zero;

    private Vector3 m_Min = new Vector3(-1.7f, -2.1f, -7f);
    private Vector3 m_Max = new Vector3(1.7f, 1.2f, -1f);

    public void InitTrans(Transform canCtrl, Transform canTrans)
    {
        mCamCtrl = canCtrl;
        mCamTrans = canTrans;
        Init();
    }

    private void SpringCamera(Vector2 pos)
    {
        if (mCamCtrl != null)
        {
            mCamRotationSide += pos.x * mRotationAngle.x;
            // Pitch is subtracted so the camera tilts against the drag's y direction; the angles
            // add up across drags until Init resets them.
            mCamRotationUp -= pos.y * mRotationAngle.y;
            mCamCtrl.rotation = Quaternion.Euler(mCamRotationUp, mCamRotationSide, 0f);
        }
    }

    private void Init()
    {
        mCamRotationSide = 0f;
        mCamRotationUp = 0f;
    }

    float m_MultiTouchDistance;
    float m_Vertical = 440;
    void OnPress(bool bPress)
    {
        // 多点触控时记录距离。
        if(bPress && Input.touchCount > 1)
        {
            // Stores the starting finger gap so the first pinch drag measures change from the
            // press.
            m_MultiTouchDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
        }
    }
    
    void OnDrag(Vector2 delta)
    {
        if(Input.touchCount > 1)
        {
            float dist = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
            // The gap change is scaled by 440 pixels: spreading the fingers by 220 pixels gives
            // 0.5. The baseline is updated so each drag passes only its own increment.
            float scale = (dist - m_MultiTouchDistance) / m_Vertical;
            m_MultiTouchDistance = dist;
            SetScale(scale);
        }
        else
        {
            // Keeps only the larger axis of the drag, so a single drag rotates either yaw or
            // pitch, never both.
            if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) //只能单方向移动
            {
                delta.y = 0;
            }
            else
            {
                delta.x = 0;
            }
            mPosition.x = delta.x / m_TouchArea.x;
            mPosition.y = delta.y / m_TouchArea.y;
            SpringCamera(mPosition);
        }
    }

    private void SetScale(float scale)
    {
        AmusementData.ChangePlayerScale(scale);
    }
}

public class AmusementUI_ChangeInfo : MonoBehaviour
{
    [SerializeField]
    private AmusementUI_Control m_Control   = null;
    [SerializeField]
    private UIInput             m_RoomName  = null;
    [SerializeField]
    private UIInput             m_RoomPwd   = null;
    
    public void InitChangeInfo()
    {
        m_RoomName.text = AmusementData.m_RoomName;
        m_RoomPwd.text = AmusementData.m_RoomPwd;
    }

    void OnConfirmClick()
    {
        // Passwords with Chinese characters are rejected with a tip, and the panel stays open for
        // correction.
        if(!CommonFunc.HasChinese(m_RoomPwd.text))
        {
            m_Control.RequestChangeInfo(m_RoomName.text, m_RoomPwd.text);
            // The panel closes right after sending, without waiting for a server reply.
            gameObject.SetActive(false);
        }
        else
        {
            string tip = SystemTips.GetTipsContent("Login_RegChinesePwd");
            TipsBoxMgr.ShowOKTipsBox(tip, null);
        }
    }

    void OnCancelClick()
    {
        gameObject.SetActive(false);
    }
}
