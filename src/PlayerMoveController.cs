/*
 * Drives the local player from the joystick, sends its movement to the server, and makes the main
 * camera follow. Awake and OnEnable fill missing references from the same object, the joystick
 * singleton and the current scene's camera control. Each Update maps the joystick onto the
 * camera's horizontal axes, writes that to the motor unless it is auto-moving, and sends a move
 * message once the direction has differed from the last one sent for 0.3 accumulated seconds.
 * SetSyncMoveInfo stops or resumes sending.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;


public class PlayerMoveController : MonoBehaviour {

    public float m_CameraSmoothing = 0.01f;
    public Vector3 m_CameraOffset = new Vector3(0, 1, 0);
    private Vector3 m_CameraVelocity = Vector3.zero;
    private Vector3 m_MoveDirection = Vector3.zero;
    private bool m_OpenCameraCollisionDetection = false;
    public bool OpenCameraCollisionDetection
    {
        set { m_OpenCameraCollisionDetection = value; }
    }

    /// <summary>
    /// Cast to a byte in each move message; holds the enum's default until SetSceneId is called.
    /// </summary>
    private SceneMove m_SceneId;

    [SerializeField]
    private PlayerMovementMotor m_MovementMotor;            //玩家运动控制
    [SerializeField]
    private JoystickControl m_JoystickLeft;                 //摇杆的屏幕坐标
    [SerializeField]
    private Transform m_PlayerTran;                         //玩家的Transform

    [SerializeField]
    private Transform m_MainCameraTran;                     //主摄像机的位置信息

    private Quaternion m_ScreenMovementSpace;               //空间
    private Vector3 m_ScreenMovementForward;                //向前的方向
    private Vector3 m_ScreenMovementRight;                  //向右的方向

    /// <summary>
    /// Seconds accumulated only on frames where the direction differs from the last one sent, and
    /// not reset when they match again, so a leftover partial count shortens the wait after the
    /// next change.
    /// </summary>
    private float m_MoveSendMsgTime;

    private Transform m_MeTran;

     void Awake()
     {
         m_MeTran = transform;
         if (m_MovementMotor == null)
         {
             m_MovementMotor = gameObject.GetComponent<PlayerMovementMotor>();
         }
         if (m_JoystickLeft == null)
         {
             m_JoystickLeft = JoystickControl.Singletion;
         }
         if(m_MainCameraTran == null && CommonLogicData.CurrentSceneBehaviour != null)
         {
             m_MainCameraTran = CommonLogicData.CurrentSceneBehaviour.CameraControl.Trans;
         }
         if (m_PlayerTran == null )
         {
             m_PlayerTran = transform;
         }

         // Vector2.zero converts implicitly to a zero Vector3, so the motor starts with no
         // direction and no facing.
         m_MovementMotor.movementDirection = Vector2.zero;
         m_MovementMotor.facingDirection = Vector2.zero;
     }

     void Start()
     {
         // Only the camera's yaw is kept, so pitch and roll do not tilt movement; e.g. a yaw of 90
         // turns forward into world +X and right into world -Z.
         m_ScreenMovementSpace = Quaternion.Euler(0, m_MainCameraTran.eulerAngles.y, 0);
         m_ScreenMovementForward = m_ScreenMovementSpace * Vector3.forward;
         m_ScreenMovementRight = m_ScreenMovementSpace * Vector3.right; ;
         // The first message carries the initial zero direction, unless syncing has already been
         // stopped.
         SendMoveMsg(m_MovementMotor.movementDirection, m_MeTran.position, m_MeTran.rotation.eulerAngles.y);
         if (m_OpenCameraCollisionDetection)
             SetCameraCollisionDetection();
     }

     void OnEnable()
     {
         Enable();
     }

     void Enable()
     {
         if (m_JoystickLeft == null)
         {
             m_JoystickLeft = JoystickControl.Singletion;
         }
         if (m_MainCameraTran == null && CommonLogicData.CurrentSceneBehaviour != null)
         {
             m_MainCameraTran = CommonLogicData.CurrentSceneBehaviour.CameraControl.Trans;
         }
     }

     void Update()
     {
         //切换场景时，执行玩家角色的移动会报空，因此加上判断
         if (m_MovementMotor != null && m_MainCameraTran!= null)
         {
             m_ScreenMovementSpace = Quaternion.Euler(0, m_MainCameraTran.eulerAngles.y, 0);
             m_ScreenMovementForward = m_ScreenMovementSpace * Vector3.forward;
             m_ScreenMovementRight = m_ScreenMovementSpace * Vector3.right;
             if (m_JoystickLeft != null && !m_MovementMotor.m_AutoMove)
             {
                 // E.g. joystick (0.6, 0.8) with a yaw of 0 gives world direction (0.6, 0, 0.8).
                 m_MovementMotor.movementDirection = m_JoystickLeft.Position.x * m_ScreenMovementRight + m_JoystickLeft.Position.y * m_ScreenMovementForward;
             }
             else
             {
                 // Also reached while auto-moving, so the motor keeps the auto-move's direction
                 // while the joystick reference is refreshed from the singleton.
                 m_JoystickLeft = JoystickControl.Singletion;
             }

             // Make sure the direction vector doesn't exceed a length of 1.
             // This prevents the character from moving faster when the player uses the joystick AND the keyboard at the same time.
             if (m_MovementMotor.movementDirection.sqrMagnitude > 1)
             {
                 m_MovementMotor.movementDirection.Normalize();
             }

             //每300毫秒发送一次方向指令
             if (m_MoveDirection != m_MovementMotor.movementDirection)
             {
                 m_MoveSendMsgTime += Time.deltaTime;
                 // Time must build up while the direction keeps differing, so several changes
                 // within 0.3 seconds yield one message carrying the latest direction.
                 if (m_MoveSendMsgTime >= 0.3f)
                 {
                     SendMoveMsg(m_MovementMotor.movementDirection, m_MeTran.position, m_MeTran.rotation.eulerAngles.y);
                     m_MoveDirection = m_MovementMotor.movementDirection;
                     m_MoveSendMsgTime = 0f;
                 }
             }

             #region 摄像机跟随玩家移动
             Vector3 _position = m_PlayerTran.position + m_CameraOffset;
             // With the default smoothing time of 0.01 seconds the camera reaches the player
             // position plus the offset almost at once; the velocity field carries SmoothDamp's
             // state between frames.
             m_MainCameraTran.position = Vector3.SmoothDamp(m_MainCameraTran.position, _position, ref m_CameraVelocity, m_CameraSmoothing);
             #endregion
         }
     }

     #region "数据同步"

     /// <summary>
     /// 向自己玩家所在的场景组发送WASD命令.
     /// </summary>
     /// <param name="direction">角色的方向</param>
     /// <param name="position">角色的位置</param>
     /// <param name="orient">角色的朝向</param>
     private void SendMoveMsg(Vector3 direction, Vector3 position,float orient)
     {
         if (!m_bStopSync)
         {
             // Only x and z of the direction are sent; y is dropped.
             NetworkMgr.SendMsg(new GameMsg_C2S_PlayerMoveTo()
             {
                 m_SceneId = (byte)m_SceneId,
                 m_fOrient = orient,
                 m_fDirectionX = direction.x,
                 m_fDirectionZ = direction.z,
                 m_fPosX = position.x,
                 m_fPosY = position.y,
                 m_fPosZ = position.z,
             });
         }
     }

     /// <summary>
     /// 向服务器发送请求.
     /// 让服务器向自己玩家所在的场景组发送WASD命令.
     /// 因为在停止的时候, 就没有向服务器发送过WASD命令.
     /// 然后如果服务器发有使用WASD的玩家进入此场景组, 就不会通知有此停留玩家.
     /// </summary>
     private void RequestSyncMoveInfo()
     {
         SendMoveMsg(m_MovementMotor.movementDirection, m_MeTran.position, m_MeTran.rotation.eulerAngles.y);
     }

     #endregion
     #region 自动移动相关

     //当停止自动寻路的时候禁止向服务器广播自己的位置方向.主角正在等待NPC回应.
     private bool m_bStopSync;
     /// <summary>
     /// True stops all move messages. False resumes them, starts an auto-move toward a point one
     /// unit ahead with distance 0.5 and no finish callback, and sends the current state at once.
     /// </summary>
     public void SetSyncMoveInfo(bool stop)
     {
         m_bStopSync = stop;
         if (!stop)
         {
             m_MovementMotor.AutoMove(m_MeTran.position + m_MeTran.forward, 0.5f, null);
             RequestSyncMoveInfo();
         }
     }

     public void SetSceneId(SceneMove sceneID)
     {
         m_SceneId = sceneID;
     }

     /// <summary>
     /// 设置主摄像机碰撞检测
     /// </summary>
     private void SetCameraCollisionDetection()
     {
         // Each missing link among scene, camera control, its transform and its camera logs an
         // error and returns without changing the camera.
         SceneBehaviourBase scene = CommonLogicData.CurrentSceneBehaviour;
         if (scene == null)
         {
             Debug.LogError("PlayerMoveController.SetCameraCollisionDetection. scene can not be null");
             return;
         }
         ISceneCamera cameraControl = scene.CameraControl;
         if (cameraControl == null)
         {
             Debug.LogError("PlayerMoveController.SetCameraCollisionDetection. cameraControl can not be null");
             return;
         }
         Transform transControl = cameraControl.Trans;
         if (transControl == null)
         {
             Debug.LogError("PlayerMoveController.SetCameraCollisionDetection. transControl can not be null");
             return;
         }
         Camera sceneCamera = cameraControl.TargetCamera;
         if (sceneCamera == null)
         {
             Debug.LogError("PlayerMoveController.SetCameraCollisionDetection. sceneCamera can not be null");
             return;
         }

         CollisionDetection cd = sceneCamera.GetComponent<CollisionDetection>();
         if (cd == null)
         {
             cd = sceneCamera.gameObject.AddComponent<CollisionDetection>();
         }
         cd.m_Target = transControl;
         // The collision distance is the camera's current distance from the control transform it
         // targets, and only the Scene_Wall layer is in the mask.
         cd.m_Distance = (transControl.position - sceneCamera.transform.position).magnitude;
         cd.m_Layer = 1 << (int)GameLayer.Scene_Wall;
     }

     #endregion

 }
