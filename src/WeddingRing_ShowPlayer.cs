/*
 * Shows a preview of the main player's own character performing a ring action with its effect,
 * rendered through a separate UI role camera. ShowPreView reserves a model position, broadcasts
 * the preview event with false, opens the panel, attaches photo capture and shows the command tip,
 * then restarts the ShowPlayer coroutine. ShowPlayer steps through CreatePlayer frame by frame,
 * then loads a looping stand animation and plays the action with its effect. Closing runs
 * _Release, which undoes these steps and broadcasts the event with true. The fields m_Player and
 * m_PlayerPos carry the preview's state between these calls.
 */
using UnityEngine;
using System.Collections;

using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.ActionEffect;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Common.Messengers;

public class WeddingRing_ShowPlayer : MonoBehaviour 
{
    [SerializeField]
    private GameObject m_OwnSelf;

    [SerializeField]
    private Camera mFullCamera;     // 拼照Render

    [SerializeField]
    private PlayerScrutinizeControl mFullPlayerControl;

    [SerializeField]
    private Transform mFullPlayerTL;

    [SerializeField]
    private Transform mFullPlayerBR;

    [SerializeField]
    private Transform m_FullPhotoDock;


    [SerializeField]
    private UILabel m_Tips;

    [SerializeField]
    private GameObject m_SpriteLoading;

    [SerializeField]
    private float m_FieldOfView = 20f;

    [SerializeField]
    private Vector3 m_CameraPos = Vector3.zero;



    private PlayerBase m_Player = null;

    private ActionEffectBaseInfo m_ActionEffectBaseInfo;

    private Vector3 m_PlayerPos = Vector3.zero;

    public void ShowPreView(ActionEffectBaseInfo baseInfo,string command)
    {
        // The position stored here is the one _Release later passes to UnRegistModelPosition, so
        // the field must not be changed in between.
        m_PlayerPos = ObjectPositionData.RegistModelPosition();
       
        Messenger<bool>.Broadcast("WEDDINGRING_PREVIEW_EVT", false);

        m_OwnSelf.SetActive(true);
        m_ActionEffectBaseInfo = baseInfo;
        PhotoCaptureControl.AttachPhotoCapture(m_FullPhotoDock);

        //初始化飘字
        string tips = SystemTips.GetTipsContent("WeddingRing_Command");
        UIUtils.LabelShow(m_Tips, tips + command);

        // The string form is used both here and in _Release so the stop matches the start, and
        // reopening the preview leaves only one ShowPlayer coroutine running.
        StopCoroutine("ShowPlayer");
        StartCoroutine("ShowPlayer");
    }

     /// <summary>
    /// 上生成玩家
    /// </summary>
    IEnumerator CreatePlayer()
    {
        UIUtils.SetActive(m_SpriteLoading, true);

        IEnumerator itor = null;
        BriefAttr attr = new BriefAttr();
        attr.m_nRoleID = CommonLogicData.MainPlayerID;
        attr.m_strRoleName = CommonLogicData.MainPlayer.RoleAttr.RoleName;
        attr.m_bIsBoy = CommonLogicData.MainPlayer.RoleAttr.IsBoy;
        
        // The field is cleared before the old player is destroyed, so it never refers to a
        // destroyed object.
        if (m_Player != null)
        {
            PlayerBase oldPlayer = m_Player;
            m_Player = null;
            oldPlayer.DestroyPlayerImmediate();
        }
        m_Player = CommonLogicData.UnityLogic.CreateRoleLogic(attr, true, null, null);
        
        if (m_Player != null)
        {
            m_Player.name = "PreViewPlayer";
            // CreatePhysics is advanced by hand, waiting one frame per step, so its steps run
            // inside this coroutine.
            itor = m_Player.CreatePhysics(false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            m_Player.cachedTransform.position = m_PlayerPos;
            m_Player.CreateUIRoleCamera(mFullPlayerTL.position, mFullPlayerBR.position, mFullCamera, GameLayer.Player_UI_Secnod);
            Camera cachedPlayerCamera = m_Player.UIRoleCamera.camera;
            if (cachedPlayerCamera != null)
            {
                cachedPlayerCamera.farClipPlane = 20.0f;
                cachedPlayerCamera.fieldOfView = m_FieldOfView;
                cachedPlayerCamera.transform.localPosition = m_CameraPos;//设置带戒指动作，人物拉远不看手
            }
            else
            {
                Debug.LogError("WeddingRing_ShowPlayer.CreatePlayer can not be null");
            }
            // The control's offset is the distance of the configured camera from the default
            // position; if m_CameraPos equals DEFAULT_CAMERA_POS, the offset is zero.
            mFullPlayerControl.Offset = m_CameraPos - PlayerBase.DEFAULT_CAMERA_POS;//设置带戒指动作，人物拉远不看手
            AllPlayBase tempAllBase = new AllPlayBase(m_Player);
            mFullPlayerControl.TargetPlayer = tempAllBase;
            m_Player.CurrentStyle = PlayerStyleType.Interaction;
        }
        else
        {
            Debug.LogError("WeddingRingData CreatePlayer Error! CopyLogic PlayerBase can not be null");
        }

        // The loading sprite is hidden whether or not the player was created.
        UIUtils.SetActive(m_SpriteLoading, false);
    }

    IEnumerator ShowPlayer()
    {
        IEnumerator itor = null;
        
        itor = CreatePlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }

        if (m_Player != null)
        {
            // This cast relies on CurrentStyle having been set to Interaction at the end of
            // CreatePlayer.
            PlayerInteractionStyle style =
                (PlayerInteractionStyle)m_Player.RoleStyle;
            string standName;
            if (m_Player.RoleAttr.IsBoy)
            {
                standName = AnimationLoader.StandRoomBoy_A;
            }
            else
            {
                standName = AnimationLoader.StandRoomGirl_A;
            }
            // The looping stand animation is loaded first, then the action and effect are
            // prepared, and only then played.
            itor = style.LoadAnimation(standName, AniMoveState.Stand.ToString(), UnityEngine.WrapMode.Loop, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = style.PrepareAnimationWithEffect(m_ActionEffectBaseInfo.m_ActionName, m_ActionEffectBaseInfo.m_EffectName, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            style.PlayAnimationWithEffect(m_ActionEffectBaseInfo.m_ActionName,m_ActionEffectBaseInfo.m_EffectName);
            
        }
    }

    void OnClickClose()
    {
        m_OwnSelf.SetActive(false);
        _Release();
    }

    void _Release()
    {
        // The coroutine is stopped first so it cannot keep using m_Player after the player is
        // destroyed below.
        StopCoroutine("ShowPlayer");
        ObjectPositionData.UnRegistModelPosition(m_PlayerPos);
        
        Messenger<bool>.Broadcast("WEDDINGRING_PREVIEW_EVT", true);

        if (m_Player != null)
        {
            PlayerBase tempPlayer = m_Player;
            m_Player = null;
            tempPlayer.DestroyPlayerImmediate();
            tempPlayer = null;
        }

        PhotoCaptureControl.DettachPhotoCapture();
    }
}
