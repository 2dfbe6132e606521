/*
 * Places players for the big-mama scene and switches the scene camera between following the main
 * player and a fixed guide view. Awake reads three stand-position groups (main player spawn, NPC
 * slots, guide camera anchor) and points the spring camera at the main player. SetGuideCamera
 * freezes player movement, detaches the spring camera, saves its rotation and parents the camera
 * to the guide anchor; FreeCamera undoes each step. FreeCamera restores the rotation saved by
 * SetGuideCamera, so calling it first restores the field's initial value.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class BigMamaScene : IScenceType
{
    #region 成员变量
    private CSceneCamera m_SceneCamera;
    private Transform[] m_TransMainPlayerPos;
    private Transform[] m_TransBigMamaPos;
    private Transform[] m_TransGuideCamera;
    /// <summary>
    /// Camera rotation saved by SetGuideCamera for FreeCamera to restore.
    /// </summary>
    private Quaternion m_QuaOrgCamera = new Quaternion(0, 0, 0, 0);
    #endregion

    #region MonoBehaviour函数
    void Awake()
    {
        if (CSceneBehaviour.Current != null)
        {
            m_SceneCamera = CSceneBehaviour.Current.CameraControl as CSceneCamera;
            PlayerBase player = CommonLogicData.MainPlayer;

            if (m_SceneCamera != null && m_SceneCamera.SpringControl != null && player != null)
            {
                m_SceneCamera.SpringControl.PlayerTran = player.cachedTransform;
            }

            // With fewer than three groups the position arrays stay null, and later methods that
            // read them would fail.
            if (CSceneBehaviour.Current.StandPlayerPosition.Length > 2)
            {
                m_TransMainPlayerPos = CSceneBehaviour.Current.StandPlayerPosition[0].PlayerPosition;
                m_TransBigMamaPos = CSceneBehaviour.Current.StandPlayerPosition[1].PlayerPosition;
                m_TransGuideCamera = CSceneBehaviour.Current.StandPlayerPosition[2].PlayerPosition;
            }
            else
            {
                Debug.Log("Big Mama Scene Error: Stand Player Position missing");
            }
        }
    }
    #endregion

    #region 公共函数
    public void SetGuideCamera()
    {
        if (null != m_SceneCamera)
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null)
            {
                PlayerMoveController playerMoveCtrl = mainPlayer.gameObject.GetComponent<PlayerMoveController>();
                if (playerMoveCtrl != null)
                {
                    playerMoveCtrl.enabled = false;
                }
            }

            if (m_SceneCamera.SpringControl != null)
            {
                m_SceneCamera.SpringControl.PlayerTran = null;
            }
            // Saved before reparenting so FreeCamera can restore the view direction.
            m_QuaOrgCamera = m_SceneCamera.Trans.rotation;
            // Centres the view camera on the rig; FreeCamera moves it back to (0, 0, -3).
            m_SceneCamera.TargetCamera.transform.localPosition = Vector3.zero;
            if (0 < m_TransGuideCamera.Length)
            {
                m_SceneCamera.transform.parent = m_TransGuideCamera[0];
                m_SceneCamera.transform.localPosition = Vector3.zero;
                m_SceneCamera.transform.localRotation = Quaternion.identity;
            }
        }
    }

    public void FreeCamera()
    {
        if (null != m_SceneCamera)
        {
            m_SceneCamera.TargetCamera.transform.localPosition = new Vector3(0, 0, -3);
            m_SceneCamera.transform.parent = null;
            m_SceneCamera.transform.localPosition = Vector3.zero;
            // Applied after unparenting, so the local rotation equals the saved world rotation.
            m_SceneCamera.transform.localRotation = m_QuaOrgCamera;

            PlayerBase player = CommonLogicData.MainPlayer;
            if (m_SceneCamera.SpringControl != null && player != null)
            {
                m_SceneCamera.SpringControl.PlayerTran = player.cachedTransform;
            }

            if (player != null)
            {
                PlayerMoveController playerMoveCtrl = player.gameObject.GetComponent<PlayerMoveController>();
                if (playerMoveCtrl != null)
                {
                    playerMoveCtrl.enabled = true;
                }
            }
        }
    }
    #endregion

    #region 私有函数
    /// <summary>
    /// Puts the main player at slot 0, then parents each NPC to the slot with its list index; NPCs
    /// beyond the slot count keep their place but still get the style.
    /// </summary>
    public void PlayerEnterScene(bool bNewStyle)
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if ((mainPlayer != null) && (m_TransMainPlayerPos.Length > 0) && (m_TransMainPlayerPos[0] != null))
        {
            mainPlayer.cachedTransform.position = m_TransMainPlayerPos[0].position;
            mainPlayer.cachedTransform.rotation = m_TransMainPlayerPos[0].rotation;

            if (bNewStyle)
            {
                mainPlayer.CurrentStyle = PlayerStyleType.BigMamaPlayer;
            }
        }

        List<PlayerBase> listPlayer = DanceGroupBigMamaData.m_ListBigMamaPlayer;
        for (int i = 0; i < listPlayer.Count; i++)
        {
            PlayerBase bigMamaPlayer = listPlayer[i];
            if (null != bigMamaPlayer)
            {
                if ((i >= 0) && (i < m_TransBigMamaPos.Length) && (m_TransBigMamaPos[i] != null))
                {
                    bigMamaPlayer.cachedTransform.parent = m_TransBigMamaPos[i];
                    bigMamaPlayer.cachedTransform.localPosition = Vector3.zero;
                    bigMamaPlayer.cachedTransform.localRotation = Quaternion.identity;
                }

                if (bNewStyle)
                {
                    bigMamaPlayer.CurrentStyle = PlayerStyleType.BigMamaNpc;
                }
            }
        }
    }

    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        this.PlayerEnterScene(bNewStyle);
        yield return null;
    }
    #endregion
}
