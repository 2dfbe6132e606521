/*
 * Shows the main player's model in a small UI viewport. Refresh rebuilds the model's UI camera
 * between the two dock transforms and points the scrutinize control at the model. It then tunes
 * the camera and applies a sex-specific review style when one is configured, and the world style
 * otherwise. Nothing happens unless the docks, the camera, the control and PlayerModel are all
 * set.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.ObjectPosition;
using UnityEngine;

public class OneYuanRoleSmall : MonoBehaviour {
    [SerializeField]
    Transform m_DockTL ;

    [SerializeField]
    Transform m_DockBR ;

    [SerializeField]
    Camera m_DockCamera ;

    [SerializeField]
    PlayerScrutinizeControl m_PlayerScrutinizeCtrl ;

    [SerializeField]
    ReviewStyleUIParam[] m_LoopStyleParams ;

    [SerializeField]
    float m_FieldOfView ;
    
    [SerializeField]
    Vector3 m_CameraPos = Vector3.zero ;

    public PlayerBase PlayerModel { get; set; }

    public void Refresh( ) {
        if( null != m_DockBR && null != m_DockTL && null != m_DockCamera && null != PlayerModel && null != m_PlayerScrutinizeCtrl ) {

            // Destroys any earlier UI camera before creating a new one, so Refresh can run again
            // on the same model.
            PlayerModel.DestroyUIRoleCamera ();

            PlayerModel.CreateUIRoleCamera(m_DockTL.position
                    , m_DockBR.position
                    , m_DockCamera
                    , new CameraLevel(CameraLevel.UICross) 
                    , GameLayer.Player_UI
                    , 19f ) ;

            AllPlayBase player = new AllPlayBase(PlayerModel) ;
            m_PlayerScrutinizeCtrl.TargetPlayer = player ;


            Camera c = PlayerModel.UIRoleCamera.camera ;

            if( null != c ) {
                c.farClipPlane = 20f ;

                c.fieldOfView = m_FieldOfView ;

                c.transform.localPosition = m_CameraPos ;
            }

            // Offset is the gap from the default camera position. For example, m_CameraPos
            // (0,1,-3) against a default of (0,1,-5) gives (0,0,2).
            m_PlayerScrutinizeCtrl.Offset = m_CameraPos - PlayerBase.DEFAULT_CAMERA_POS ;

            IReviewStyleParam param = null ;
            // The sex type's integer value indexes m_LoopStyleParams. An index past the array, or
            // a null entry, falls back to the world style.
            int nSexIndex = (int)CommonLogic.GetMainPlayerSexType() ;
            if( null != m_LoopStyleParams && nSexIndex < m_LoopStyleParams.Length ) {
                param = m_LoopStyleParams[nSexIndex] ;
            }

            if( null == param ) {
                PlayerModel.CurrentStyle = PlayerStyleType.World ;
            } else {
                PlayerModel.CurrentStyle = PlayerStyleType.Review ;
                PlayerReviewStyle style = PlayerModel.RoleStyle as PlayerReviewStyle ;
                if( null != style ) {
                    style.Param = param ;
                    style.Play() ;
                }
            }
        }
    }
}
