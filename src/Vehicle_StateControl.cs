/*
 * Scene-bound control for the vehicle buttons: call, cancel, invite and leave. It also shows or
 * hides the forbid-fly marker and the fly control. CheckVehicleState derives the visible buttons
 * from VehicleData and falls back to InitVehicleState when the player is not riding. The state is
 * rechecked after a successful use or cancel response and after any vehicle-state sync. Requests
 * carry m_SceneID so the server knows which scene they come from.
 */
using UnityEngine;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Vehicle;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Network.Medal;
using static PrideLor.Client.Data.StaticData;


public class Vehicle_StateControl : NetMonoBehaviour
{
    [SerializeField]
    private SceneMove m_SceneID;
    [SerializeField]
    private UIImageButton m_BtnCallVehicle;
    [SerializeField]
    private UIImageButton m_BtnCancelVehicle;
    [SerializeField]
    private UIImageButton m_BtnInvite;
    [SerializeField]
    private UIImageButton m_BtnLeave;
    /// <summary>
    /// Per-scene switch that decides whether the call button is offered at all.
    /// </summary>
    [SerializeField]
    private bool m_bCanUseVehicle = false;
    /// <summary>
    /// Per-scene switch. The invite button needs this and VehicleData.CheckCanInvite together.
    /// </summary>
    [SerializeField]
    private bool m_bCanInvite = false;

    [SerializeField]
    private GameObject m_GoForbidFly = null;
    [SerializeField]
    private UISprite m_SpriteForbid = null;
    [SerializeField]
    private Glob_FlyStateControl m_FlyControl = null;

    public SceneMove SceneID
    {
        get { return m_SceneID; }
    }

    /// <summary>
    /// Not-riding layout: only the call button can be visible, the forbid-fly marker is hidden and
    /// the fly control is shown.
    /// </summary>
    public void InitVehicleState()
    {
        if (m_bCanUseVehicle)
        {
            m_BtnCallVehicle.gameObject.SetActive(true);
        }
        else
        {
            m_BtnCallVehicle.gameObject.SetActive(false);
        }
        m_BtnCancelVehicle.gameObject.SetActive(false);
        m_BtnInvite.gameObject.SetActive(false);
        m_BtnLeave.gameObject.SetActive(false);

        if (m_GoForbidFly != null)
        {
            m_GoForbidFly.SetActive(false);
        }

        if (m_FlyControl != null)
        {
            m_FlyControl.gameObject.SetActive(true);
        }
    }

    public void CheckVehicleState()
    {
        // While riding, the call button is hidden. The owner gets cancel and possibly invite, and
        // a passenger gets only leave.
        if (VehicleData.IsOnVehicle)
        {
            m_BtnCallVehicle.gameObject.SetActive(false);
            if (VehicleData.IsMyVehicle)
            {
                m_BtnCancelVehicle.gameObject.SetActive(true);
                m_BtnLeave.gameObject.SetActive(false);

                bool bCanInvite = VehicleData.CheckCanInvite();
                // For example, a scene with m_bCanInvite false never shows invite, even when
                // VehicleData allows it.
                bool bInvite = m_bCanInvite && bCanInvite;
                m_BtnInvite.gameObject.SetActive(bInvite);
                if (bInvite)
                {
                    bool bHaveSpace = VehicleData.CheckHaveSpace();
                    // The button stays visible but greyed out when the vehicle has no free seat.
                    m_BtnInvite.isEnabled = bHaveSpace;
                }
            }
            else
            {
                m_BtnCancelVehicle.gameObject.SetActive(false);
                m_BtnInvite.gameObject.SetActive(false);
                m_BtnLeave.gameObject.SetActive(true);
            }

            if (m_GoForbidFly != null)
            {
                m_GoForbidFly.SetActive(true);
                PlayerBase player = CommonLogicData.MainPlayer;
                if (player != null && m_SpriteForbid != null)
                {
                    // The forbid sprite is hidden while the player is in Fly move type and shown
                    // otherwise.
                    if (player.PlayerMoveType == PlayerMoveType.Fly)
                    {
                        m_SpriteForbid.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_SpriteForbid.gameObject.SetActive(true);
                    }
                }
            }

            if (m_FlyControl != null)
            {
                // The fly control is hidden while riding and shown again by InitVehicleState.
                m_FlyControl.gameObject.SetActive(false);
            }
        }
        else
        {
            InitVehicleState();
        }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestUseVehicleRes, OnGetUseVehicleRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCancelVehicleRes, OnGetCancelVehicleRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SYNC_HorseDataNew, OnSyncVehicleState);
    }

    void OnGetUseVehicleRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestUseVehicleRes res = msg as GameMsg_S2C_RequestUseVehicleRes;
        if (res != null)
        {
            // Only error type 0 triggers a refresh, so a failed request leaves the buttons as they
            // were.
            if (res.m_nErrorType == 0)
            {
                CheckVehicleState();
            }
        }
    }

    void OnGetCancelVehicleRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestCancelVehicleRes res = msg as GameMsg_S2C_RequestCancelVehicleRes;
        if (res != null)
        {
            if (res.m_nErrorType == 0)
            {
                CheckVehicleState();
            }
        }
    }

    void OnSyncVehicleState(GameMsgBase msg)
    {
        GameMsg_S2C_SyncPlayerVehicleState state = msg as GameMsg_S2C_SyncPlayerVehicleState;
        if (state != null)
        {
            // Any sync message refreshes the buttons, whichever player it concerns, because the
            // layout is read from VehicleData rather than from the message.
            CheckVehicleState();
        }
    }

    private void OnClickCallVehicleBtn()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.MovementMotor != null)
        {
            player.MovementMotor.StopAutoMove();
        }

        // A pose is stopped only in Amusement scenes before the vehicle window opens.
        if (m_SceneID == SceneMove.Amusement && AmusementData.m_MePoseID != 0)
        {
            AmusementMgr.RequestStopPose();
        }
        // The scene is passed on, so the vehicle window and the invite window below know which
        // scene they serve.
        UIMgr.ShowUISync(UIFlag.ui_vehicle, m_SceneID);
    }

    private void OnClickCancelVehicleBtn()
    {
        GameMsg_C2S_RequestCancelVehicle msg = new GameMsg_C2S_RequestCancelVehicle();
        msg.m_nSceneID = (ushort)m_SceneID;
        NetworkMgr.SendMsg(msg);
    }

    private void OnClickInviteBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_vehicleinvite, m_SceneID);
    }

    private void OnClickLeaveBtn()
    {
        // Leaving as a passenger sends the same cancel request as the owner's cancel button.
        GameMsg_C2S_RequestCancelVehicle msg = new GameMsg_C2S_RequestCancelVehicle();
        msg.m_nSceneID = (ushort)m_SceneID;
        NetworkMgr.SendMsg(msg);
    }
}
