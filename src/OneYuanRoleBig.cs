/*
 * Full-screen zoom view of a preview role. Refresh takes PlayerModel, gives it a UI camera
 * covering the area between two corner transforms, hands it to the scrutinize control, and plays a
 * review style chosen by the main player's sex, falling back to the world style. Closing hides the
 * view, detaches photo capture and calls OnClose so the owner can restore its own view.
 */
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using UnityEngine;

public class OneYuanRoleBig : MonoBehaviour
{
    public System.Action OnClose
    { get; set; }

    [SerializeField]
    private GameObject mFullGo = null;
    [SerializeField]
    private Camera mFullCamera = null;
    [SerializeField]
    private PlayerScrutinizeControl mFullPlayerControl = null;
    [SerializeField]
    private Transform mFullPlayerTL = null;
    [SerializeField]
    private Transform mFullPlayerBR = null;
    [SerializeField]
    private Transform m_FullPhotoDock = null;
    [SerializeField]
    private ReviewStyleUIParam[] m_LoopStyleParams = null;
    [SerializeField]
    private Vector3 m_CameraPos = Vector3.zero;
    [SerializeField]
    private float m_FieldOfView = 0.0f;

    public PlayerBase PlayerModel
    { get; set; }

    public bool IsShowing
    {
        get
        {
            if (mFullGo == null)
            {
                return false;
            }

            // True only while the full view object is active in the hierarchy; the owner uses this
            // to route a newly loaded model here.
            return mFullGo.activeInHierarchy;
        }
    }


    void Start()
    {
        UIUtils.SetActive(mFullGo, false);
    }

    public void Refresh()
    {
        if (PlayerModel == null)
        {
            Debug.Log("Full Show Player Error: player is null");
            return;
        }

        // Removes the model's existing UI camera, such as one used by a smaller view, before
        // creating one for this view.
        PlayerModel.DestroyUIRoleCamera();

        UIUtils.SetActive(mFullGo, true);
        if (mFullPlayerControl != null && mFullPlayerTL != null && mFullPlayerBR != null)
        {
            PlayerModel.CreateUIRoleCamera(mFullPlayerTL.position, mFullPlayerBR.position, mFullCamera, new CameraLevel(CameraLevel.UICross), GameLayer.Player_UI, 20.0f);
            AllPlayBase player = new AllPlayBase(PlayerModel);
            mFullPlayerControl.TargetPlayer = player;
            {
                Camera camera = PlayerModel.UIRoleCamera.camera;
                if (camera != null)
                {
                    // Far clip matches the 20 passed to CreateUIRoleCamera; field of view and
                    // position come from inspector values.
                    camera.farClipPlane = 20.0f;
                    camera.fieldOfView = m_FieldOfView;
                    camera.transform.localPosition = m_CameraPos;
                }
            }
            // Offset is this camera's shift from the default, e.g. if the default were (0,1,2) a
            // position of (0,1,3) gives (0,0,1).
            mFullPlayerControl.Offset = m_CameraPos - PlayerBase.DEFAULT_CAMERA_POS;

            IReviewStyleParam param = null;
            // The sex type value indexes the style params; a missing array, a too short array or a
            // null entry leaves param null and selects the World style.
            int index = (int)CommonLogic.GetMainPlayerSexType();
            if (m_LoopStyleParams != null && index < m_LoopStyleParams.Length)
            {
                param = m_LoopStyleParams[index];
            }
            if (param == null)
            {
                PlayerModel.CurrentStyle = PlayerStyleType.World;
            }
            else
            {
                PlayerModel.CurrentStyle = PlayerStyleType.Review;

                PlayerReviewStyle reviewStyle = PlayerModel.RoleStyle as PlayerReviewStyle;
                if (reviewStyle != null)
                {
                    reviewStyle.Param = param;
                    reviewStyle.Play();
                }
            }
        }

        // Photo capture attaches even when the camera setup above was skipped.
        PhotoCaptureControl.AttachPhotoCapture(m_FullPhotoDock, false);
    }

    void OnClickClose()
    {
        UIUtils.SetActive(mFullGo, false);
        PhotoCaptureControl.DettachPhotoCapture();

        if (OnClose != null)
        {
            OnClose();
        }
    }
}
