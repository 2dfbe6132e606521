/*
 * Runs a player's interaction with an amusement scene item: looping or one-shot animations at a
 * mount point, riding a transport device, and picking up an item, with the main player's camera
 * following along. Each of the four handlers first calls Clear, then takes the player and item
 * from its parameter and dispatches on the item's BehaviourID. Start paths save the player's world
 * position and yaw to the AmusementPlayer guest record and parent the player under the item's
 * move-to transform; stop paths read that record back and detach the player. MoveCamera and
 * FreeCamera share m_OrgCamera. The couple-effect, title-camera, style and transport fields
 * outlive Clear, so each stop call relies on values left by the matching start call on this
 * component.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Common.Messengers;

public class SceneBehaviourHandler : MonoBehaviour
{
    /// <summary>
    /// World rotation of the scene camera, saved by MoveCamera before reparenting and applied again
    /// by FreeCamera after the camera is detached.
    /// </summary>
    private Quaternion m_OrgCamera = default(Quaternion);
    
    /// <summary>
    /// Player acting in the current handler call; set at the top of each handler and nulled by
    /// Clear.
    /// </summary>
    private PlayerBase m_Player;

    /// <summary>
    /// Scene item the player is using; set and cleared together with m_Player.
    /// </summary>
    private ISceneItem m_SceneItem;

    /// <summary>
    /// Event id taken from the SceneEventItem above a transport item, or None if there is none;
    /// DisPlayerFollowDevice uses it to look up the dock transform. Clear does not reset it, so a
    /// stop call sees the value from the last DoBehaviour.
    /// </summary>
    private AmusementEvent m_PlayerTransport;

    /// <summary>
    /// Asset name of the couple effect whose async load was requested; non-empty means
    /// DisPlayerMoveAndAnimation must release it.
    /// </summary>
    private string m_strCoupleEffect;

    /// <summary>
    /// Instance created from the loaded couple effect, destroyed in DisPlayerMoveAndAnimation.
    /// </summary>
    private GameObject m_coupleEffectObj;

    /// <summary>
    /// Style the local player had before a pick-up, written by PlayerPickUpBehaviour and restored
    /// in StopPickUpBehaviour.
    /// </summary>
    private PlayerStyleType m_PrevStyleType;

    /// <summary>
    /// Camera whose Player_Title layer was hidden; kept across Clear so StopBehaviour reverts the
    /// same camera.
    /// </summary>
    private ISceneCamera m_HideTitleCarema;
    
    #region Behaviour Logic

    void DoBehaviour(SceneBehaviourParam param) 
    {
        // Clear drops the player and item from any earlier call before the new ones are taken from
        // param.
        Clear();
        m_Player = param.m_Player;
        m_SceneItem = param.m_SceneItem;

        if(m_SceneItem != null && m_SceneItem.SceneBehaviour != null)
        {
            // The enum is cast to byte so it can be matched against the byte-cast case labels
            // below.
            byte iBehaviourID = (byte)m_SceneItem.SceneBehaviour.BehaviourID;

            // The transport event id is stored before the switch because only the later stop call
            // needs it.
            if(m_SceneItem.IsTransport)
            {
                SceneEventItem eventItem = m_SceneItem.Go.GetComponentInParent<SceneEventItem>();
                if(eventItem != null)
                {
                    m_PlayerTransport = (AmusementEvent)eventItem.EventID;
                }
                else
                {
                    m_PlayerTransport = AmusementEvent.None;
                }
            }

            switch (iBehaviourID)
            {
                case (byte)BehaviourID.PlayerMoveAndAnimation:
                    // Only the local player, whose role id matches AmusementData.m_MeInfo,
                    // announces the item's UI type; DontRequireReceiver keeps SendMessage quiet
                    // when nothing on this object handles it.
                    if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId)
                    {
                        gameObject.SendMessage("PrepareUseAmusementItem", m_SceneItem.SceneBehaviour.BehaviourUIType, SendMessageOptions.DontRequireReceiver);
                    }

                    // Transport items hide the player and carry it with the device; other items
                    // loop the player's animation and start the item's own SceneItemAni if it has
                    // one.
                    if (m_SceneItem.IsTransport)
                    {
                        PlayerFollowDevice();
                    }
                    else
                    {
                        PlayerMoveAndAnimation(param.m_PartnerType);

                        SceneItemAni sceneItemAni = m_SceneItem.Go.GetComponent<SceneItemAni>();
                        if (sceneItemAni != null)
                        {
                            sceneItemAni.PlayAni();
                        }
                    }

                    break;

                case (byte)BehaviourID.PlayerOneShotAnimation:
                    if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId)
                    {
                        gameObject.SendMessage("PrepareUseAmusementItem", m_SceneItem.SceneBehaviour.BehaviourUIType, SendMessageOptions.DontRequireReceiver);
                    }

                    // The duration goes to a WrapMode.Once animation command, so the clip plays a
                    // single time.
                    PlayerOneShotAnimationBehaviour(param.m_Duration);
                    break;

                case (byte)BehaviourID.PlayerExpressLoveOnDevice:
                    if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId)
                    {
                        gameObject.SendMessage("PrepareUseAmusementItem", m_SceneItem.SceneBehaviour.BehaviourUIType, SendMessageOptions.DontRequireReceiver);
                    }

                    // Express-love items reuse the move-and-animation path; PlayerMoveAndAnimation
                    // checks this BehaviourID to add the particle effect.
                    PlayerMoveAndAnimation(param.m_PartnerType);
                    break;
            }

            // Player titles are hidden only for the local player and only on items flagged
            // HideTitle; the camera is stored so StopBehaviour can revert it.
            if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId && m_SceneItem.HideTitle)
            {
                m_HideTitleCarema = CSceneBehaviour.Current.CameraControl;

                if (m_HideTitleCarema != null)
                {
                    m_HideTitleCarema.HideMask(GameLayer.Player_Title);
                }
            }
        }
    }

    void StopBehaviour(SceneBehaviourParam param) 
    {
        // m_HideTitleCarema and the couple-effect fields survive this Clear, which lets the stop
        // paths undo what DoBehaviour set up.
        Clear();
        m_Player = param.m_Player;
        m_SceneItem = param.m_SceneItem;

        if(m_SceneItem != null && m_SceneItem.SceneBehaviour != null)
        {
            byte iBehaviourID = (byte)m_SceneItem.SceneBehaviour.BehaviourID;

            switch (iBehaviourID)
            {
                case (byte)BehaviourID.PlayerMoveAndAnimation:
                    // Mirrors DoBehaviour: transport items release the player from the device,
                    // other items restore the player and stop the item animation.
                    if (m_SceneItem.IsTransport)
                    {
                        DisPlayerFollowDevice();
                    }
                    else
                    {
                        DisPlayerMoveAndAnimation();

                        SceneItemAni sceneItemAni = m_SceneItem.Go.GetComponent<SceneItemAni>();
                        if (sceneItemAni != null)
                        {
                            sceneItemAni.StopAni();
                        }
                    }

                    // The finish message is sent only after the player has been put back, and only
                    // for the local player.
                    if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId)
                    {
                        gameObject.SendMessage("FinishUseAmusementItem", SendMessageOptions.DontRequireReceiver);
                    }
                    break;

                case (byte)BehaviourID.PlayerOneShotAnimation:
                    DisPlayerOneShotAnimationBehaviour();

                    if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId)
                    {
                        gameObject.SendMessage("FinishUseAmusementItem", SendMessageOptions.DontRequireReceiver);
                    }
                    break;

                case (byte)BehaviourID.PlayerExpressLoveOnDevice:
                    DisPlayerMoveAndAnimation();

                    if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId)
                    {
                        gameObject.SendMessage("FinishUseAmusementItem", SendMessageOptions.DontRequireReceiver);
                    }
                    break;
            }

            // The mask is reverted only if DoBehaviour stored a camera, and the field is then
            // nulled so a repeated stop does not revert twice.
            if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId && m_SceneItem.HideTitle)
            {
                if (m_HideTitleCarema != null)
                {
                    m_HideTitleCarema.RevertMask(GameLayer.Player_Title);
                    m_HideTitleCarema = null;
                }
            }
        }
    }

    void DoPickUpBehaviour(ScenePickUpParam pickUpParam) 
    {
        Clear();
        SceneBehaviourParam param = pickUpParam.m_Param;
        m_Player = param.m_Player;
        m_SceneItem = param.m_SceneItem;

        if(m_SceneItem != null && m_SceneItem.SceneBehaviour != null)
        {
            // Only the local player is moved into pick-up position and switched to the PickUpItem
            // style; other players just play the animation below.
            if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId)
            {
                PlayerPickUpBehaviour();
            }
        }

        if (m_Player != null)
        {
            // The clip is chosen by gender, and StopPickUpBehaviour is handed to the style's
            // PlayAnimationEffect along with pickUpParam.
            string boyAni = param.m_SceneItem.SceneBehaviour.GetBoyAnimation();
            string girlAni = param.m_SceneItem.SceneBehaviour.GetGirlAnimation();
            string curAni = m_Player.RoleAttr.IsBoy ? boyAni : girlAni;
            PlayerPickUpStyle player = m_Player.RoleStyle as PlayerPickUpStyle;

            player.PlayAnimationEffect(curAni, StopPickUpBehaviour, pickUpParam);
        }
    }

    void StopPickUpBehaviour(SceneBehaviourParam param) 
    {
        Clear();
        m_Player = param.m_Player;
        m_SceneItem = param.m_SceneItem;

        if(m_SceneItem != null && m_SceneItem.SceneBehaviour != null)
        {
            // Puts the player back at the position saved in PlayerPickUpBehaviour.
            DisPlayerPickUpBehaviour();
        }

        // m_PrevStyleType is only written by PlayerPickUpBehaviour, which runs for the local
        // player alone.
        m_Player.CurrentStyle = m_PrevStyleType;

        // 销毁礼物
        if(CSceneBehaviour.Current != null)
        {
            // The amusement scene refreshes its pick-up items; a missing scene or
            // CSceneBehaviour.Current only logs a warning and the rest of the method still runs.
            AmusementScene curScene = CSceneBehaviour.Current.CurScene as AmusementScene;        
            if(curScene != null)
            {
                curScene.RefreshPickUpItem();
            }
            else
            {
                Debug.LogWarning("SceneBehaviourHandler.StopPickUpBehaviour amusementScene can't be null");
            }
        }
        else
        {
            Debug.LogWarning("SceneBehaviourHandler.StopPickUpBehaviour CSceneBehaviour.Current can't be null");
        }

        // The global pick-up flag is cleared before listeners are notified with true.
        AmusementData.m_IsPickUping = false;

        if(AmusementData.m_PickUpingEvent != null)
        {
            AmusementData.m_PickUpingEvent(true);
        }
    }

    #endregion  //! 行为逻辑

    #region Life Cycle

    /// <summary>
    /// Drops the references to the player and item when this component is destroyed.
    /// </summary>
    void OnDestroy() 
    {
        Clear();
    }

    /// <summary>
    /// Only the player and item are reset; camera, effect, style and transport state stay for the
    /// matching stop call.
    /// </summary>
    void Clear() 
    {
        m_Player = null;
        m_SceneItem = null;
    }
    
    #endregion  //! 生命周期
    
    #region Camera
    
    void MoveCamera() 
    {
        if(CSceneBehaviour.Current != null && CSceneBehaviour.Current.CameraControl != null )
        {
            Transform cameraTran = CSceneBehaviour.Current.CameraControl.Trans;

            // The rotation is saved before the camera is parented, because FreeCamera restores it
            // after detaching.
            m_OrgCamera = cameraTran.rotation;

            Transform playerMovePos = m_SceneItem.SceneBehaviour.GetPlayerMoveToTrans();
            // The camera becomes a child of the item's move-to transform, so later local position
            // and rotation are relative to the mount point.
            var parentCmd = new Command_SetParent(cameraTran, playerMovePos);
            parentCmd.Execute();

            PlayerBase player = CommonLogicData.MainPlayer;
            if(player != null)
            {
                PlayerMoveController moveController = player.GetComponent<PlayerMoveController>();
                if(moveController != null)
                {
                    // The local offset comes from the main player's
                    // PlayerMoveController.m_CameraOffset; without that controller no offset is
                    // applied here.
                    var cameraPosCmd = new Command_SetLocalPosition(cameraTran, moveController.m_CameraOffset);
                    cameraPosCmd.Execute();
                }
            }

            // CameraRotate is read as Euler angles in degrees relative to the mount point.
            var cameraRotCmd = new Command_SetLocalRotation(cameraTran, Quaternion.Euler(m_SceneItem.CameraRotate));
            cameraRotCmd.Execute();

            // On a QiuQian device the camera is detached again after being placed, so it no longer
            // moves with the device's transform.
            if (m_SceneItem.DeviceType == AmusementDevice.QiuQian)
            {
                var cameraParentCmd = new Command_SetParent(cameraTran, null);
                cameraParentCmd.Execute();
            }
            else if(m_SceneItem.IsTransport)
            {
                // For transports the spring control loses its player target; FreeCamera sets it
                // back to the main player.
                CSceneCamera cam = CSceneBehaviour.Current.CameraControl as CSceneCamera;
                if(cam != null)
                {
                    cam.SpringControl.PlayerTran = null;
                }
            }
        }
    }

    void FreeCamera() 
    {
        if(CSceneBehaviour.Current != null && CSceneBehaviour.Current.CameraControl != null )
        {
            // With no parent, the local rotation set next equals the world rotation saved in
            // MoveCamera.
            var parentCmd = new Command_SetParent(CSceneBehaviour.Current.CameraControl.Trans, null);
            parentCmd.Execute();

            var rotCmd = new Command_SetLocalRotation(CSceneBehaviour.Current.CameraControl.Trans, m_OrgCamera);
            rotCmd.Execute();

            if(m_SceneItem.IsTransport)
            {
                CSceneCamera cam = CSceneBehaviour.Current.CameraControl as CSceneCamera;
                if(cam != null)
                {
                    cam.SpringControl.PlayerTran = CommonLogicData.MainPlayer.cachedTransform;
                }
            }

            // Resets the saved rotation once it has been applied.
            m_OrgCamera = new Quaternion(0, 0, 0, 0);
        }
    }
    
    #endregion  //! 相机控制
    
    #region Player Controll
    
    void PlayerMoveAndAnimation(byte relationType)
    {
        // World position and yaw are saved so DisPlayerMoveAndAnimation can put the player back;
        // only the Y angle is kept, so pitch and roll are not restored.
        AmusementPlayer amuPlayer = AmusementData.GetAmusementGuestById(m_Player.RoleAttr.RoleID);
        if (amuPlayer != null)
        {
            amuPlayer.m_fPosX = m_Player.cachedTransform.position.x;
            amuPlayer.m_fPosY = m_Player.cachedTransform.position.y;
            amuPlayer.m_fPosZ = m_Player.cachedTransform.position.z;
            amuPlayer.m_fOrient = m_Player.cachedTransform.rotation.eulerAngles.y;
        }

        string boyAni = m_SceneItem.SceneBehaviour.GetBoyAnimation();
        string girlAni = m_SceneItem.SceneBehaviour.GetGirlAnimation();

        // Pair clips depend on relationType; an empty pair clip falls back to the solo clip for
        // that gender.
        string boyPartnerAni = m_SceneItem.SceneBehaviour.GetBoyCoupleAnimation(relationType);
        string girlPartnerAni = m_SceneItem.SceneBehaviour.GetGirlCoupleAnimation(relationType);

        if(string.IsNullOrEmpty(boyPartnerAni))
        {
            boyPartnerAni = boyAni;
        }

        if(string.IsNullOrEmpty(girlPartnerAni))
        {
            girlPartnerAni = girlAni;
        }

        // Lists the other players on the same item, excluding this one; only the first entry is
        // used.
        List<uint> copList = AmusementData.GetOtherPlayerOnItem(m_SceneItem.ItemIndex, m_Player.RoleAttr.RoleID);
        if (copList.Count > 0)
        {
            // 和同情侣在一起
            PlayerBase anotherPlayer = AmusementData.GetAmusementPlayerById(copList[0]);
            if (anotherPlayer != null)
            {
                AmusementPlayer anotherAmuPlayer = AmusementData.GetAmusementGuestById(anotherPlayer.RoleAttr.RoleID);

                // 播放动画
                string playName = amuPlayer.m_IsInviter ? boyPartnerAni : girlPartnerAni;
                string anotherPlayName = anotherAmuPlayer.m_IsInviter ? boyPartnerAni : girlPartnerAni;

                // Both players get looping clips here, so a partner already on the item switches
                // from its solo clip to the pair clip.
                var playerAniCmd = new Command_PlayerAnimation(m_Player, playName, 0, WrapMode.Loop);
                playerAniCmd.Execute();

                var anotherAniCmd = new Command_PlayerAnimation(anotherPlayer, anotherPlayName, 0, WrapMode.Loop);
                anotherAniCmd.Execute();

                if(m_SceneItem.SceneBehaviour.BehaviourID == BehaviourID.PlayerExpressLoveOnDevice)
                {
                    PlayExpressLoveEffect(relationType);
                }

                // 与情侣在一起增加特效
                uint uiCopId = CoupleData.m_MyCoupleInfo.m_CoupleRoleId;
                // The couple effect starts when either player's role id equals the couple role id
                // in CoupleData.m_MyCoupleInfo; the name is stored before the load so it can be
                // released later.
                if(uiCopId == anotherPlayer.RoleAttr.RoleID || uiCopId == m_Player.RoleAttr.RoleID)
                {
                    Messenger<int>.Broadcast("QuestCoupleSceneEffect", 0);

                    m_strCoupleEffect = "pr_skzt_couple_effect";

                    EffectLoader.LoadEffectAsync(m_strCoupleEffect, CallBackSceneEffect);
                }
            }
            else
            {
                // 从其他设备丢过来的个体，播放个体动画
                string playName = m_Player.RoleAttr.IsBoy ? boyAni : girlAni;

                var playerAniCmd = new Command_PlayerAnimation(m_Player, playName, 0, WrapMode.Loop);
                playerAniCmd.Execute();
            }
        }
        else
        {
            // 和自己在一起
            string playName = m_Player.RoleAttr.IsBoy ? boyAni : girlAni;

            var playerAniCmd = new Command_PlayerAnimation(m_Player, playName, 0, WrapMode.Loop);
            playerAniCmd.Execute();
        }

        // After the animations start, the player is attached to the mount point at zero local
        // offset.
        Transform playerMovePos = m_SceneItem.SceneBehaviour.GetPlayerMoveToTrans();
        var parentCmd = new Command_SetParent(m_Player.cachedTransform, playerMovePos);
        parentCmd.Execute();

        var posCmd = new Command_SetLocalPosition(m_Player.transform, Vector3.zero);
        posCmd.Execute();

        // Quaternion.Euler(Vector3.up) is Euler(0, 1, 0), a one-degree turn about Y relative to
        // the mount point.
        var rotCmd = new Command_SetLocalRotation(m_Player.cachedTransform, Quaternion.Euler(Vector3.up));
        rotCmd.Execute();

        // Kinematic mode is turned on only when the item asks for it and the style is a
        // PlayerAmusementStyle; DisPlayerMoveAndAnimation turns it off again.
        if(m_SceneItem.NeedKinematic)
        {
            if(null != m_Player.RoleStyle)
            {
                PlayerAmusementStyle amuStyle = m_Player.RoleStyle as PlayerAmusementStyle;
                if(null != amuStyle)
                {
                    amuStyle.SetKinematic(true);
                }
            }
            else
            {
                Debug.Log("PlayerMoveAndAnimation: player style is null");
            }
        }

        // Only the main player's camera is moved onto the item.
        if(CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID))
        {
            MoveCamera();
        }
    }

    /// <summary>
    /// 创建情侣场景特效回调
    /// </summary>
    /// <param name="strAsset"></param>
    private void CallBackSceneEffect(string strAsset)
    {
        // Looks up the loaded source by name and places a copy under the current m_SceneItem's
        // TransCoupleEffect at zero offset and rotation, so it attaches to whatever item this
        // handler holds when the load finishes.
        GameObject objSource = EffectLoader.GetEffectSource(strAsset);
        if (objSource != null)
        {
            m_coupleEffectObj = GameObject.Instantiate(objSource) as GameObject;

            m_coupleEffectObj.transform.parent = m_SceneItem.TransCoupleEffect;
            m_coupleEffectObj.transform.localPosition = Vector3.zero;
            m_coupleEffectObj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        }
    }

    void DisPlayerMoveAndAnimation() 
    {
        // The position and yaw are restored only when a guest record exists, because the saved
        // values live there.
        AmusementPlayer amuPlayer = AmusementData.GetAmusementGuestById (m_Player.RoleAttr.RoleID);
        if (amuPlayer != null) 
        {
            var stopCmd = new Command_StopPlayerAnimation (m_Player);
            stopCmd.Execute ();

            // Once detached, the local position set next is a world position, equal to the
            // coordinates saved at start.
            var parentCmd = new Command_SetParent (m_Player.cachedTransform, null);
            parentCmd.Execute ();

            var posCmd = new Command_SetLocalPosition (m_Player.cachedTransform, new Vector3 (amuPlayer.m_fPosX, amuPlayer.m_fPosY, amuPlayer.m_fPosZ));
            posCmd.Execute ();

            // Vector3.up times m_fOrient gives Euler(0, m_fOrient, 0); for example, 90 turns the
            // player to face +X.
            var rotCmd = new Command_SetLocalRotation (m_Player.cachedTransform, Quaternion.Euler (Vector3.up * amuPlayer.m_fOrient));
            rotCmd.Execute ();

            if(m_SceneItem.NeedKinematic)
            {
                if(null != m_Player.RoleStyle)
                {
                    PlayerAmusementStyle amuStyle = m_Player.RoleStyle as PlayerAmusementStyle;
                    if(null != amuStyle)
                    {
                        amuStyle.SetKinematic(false);
                    }
                }
                else
                {
                    Debug.Log("DisPlayerMoveAndAnimation: player style is null");
                }
            }
        }

        // A partner still on the item goes back to its solo clip, chosen by gender.
        List<uint> copList = AmusementData.GetOtherPlayerOnItem(m_SceneItem.ItemIndex, m_Player.RoleAttr.RoleID);
        if (copList.Count > 0)
        {
            // 和同情侣在一起
            PlayerBase anotherPlayer = AmusementData.GetAmusementPlayerById(copList[0]);
            if (anotherPlayer != null)
            {
                string boyAni = m_SceneItem.SceneBehaviour.GetBoyAnimation();
                string girlAni = m_SceneItem.SceneBehaviour.GetGirlAnimation();
                string playName = anotherPlayer.RoleAttr.IsBoy ? boyAni : girlAni;

                var playerAniCmd = new Command_PlayerAnimation(anotherPlayer, playName, 0, WrapMode.Loop);
                playerAniCmd.Execute();
            }
        }

        // The effect instance is destroyed, and the pending load is released with the same
        // callback that was passed to LoadEffectAsync.
        if(m_coupleEffectObj != null)
        {
            GameObject.Destroy(m_coupleEffectObj);
            m_coupleEffectObj = null;
        }

        if (!string.IsNullOrEmpty(m_strCoupleEffect))
        {
            EffectLoader.ReleaseEffect(m_strCoupleEffect, CallBackSceneEffect);
            m_strCoupleEffect = null;
        }

        // Only the main player's camera is released, matching MoveCamera at the start.
        if(CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID))
        {
            FreeCamera();
        }
    }

    void PlayerOneShotAnimationBehaviour(float duration) 
    {
        // Saves the position and yaw the same way as PlayerMoveAndAnimation, so the matching stop
        // call can restore them.
        AmusementPlayer amuPlayer = AmusementData.GetAmusementGuestById(m_Player.RoleAttr.RoleID);
        if (amuPlayer != null) 
        {
            amuPlayer.m_fPosX = m_Player.cachedTransform.position.x;
            amuPlayer.m_fPosY = m_Player.cachedTransform.position.y;
            amuPlayer.m_fPosZ = m_Player.cachedTransform.position.z;
            amuPlayer.m_fOrient = m_Player.cachedTransform.rotation.eulerAngles.y;
        }

        string curAni = string.Empty;
        string boyAni = m_SceneItem.SceneBehaviour.GetBoyAnimation();
        string girlAni = m_SceneItem.SceneBehaviour.GetGirlAnimation();
        
        if (m_Player.RoleAttr.IsBoy)
        {
            curAni = boyAni;
        }
        else
        {
            curAni = girlAni;
        }
        
        // A one-shot clip plays once for the given duration; no partner or kinematic handling is
        // done here.
        var playerAniCmd = new Command_PlayerAnimation (m_Player, curAni, duration, WrapMode.Once);
        playerAniCmd.Execute ();
        
        Transform playerMovePos = m_SceneItem.SceneBehaviour.GetPlayerMoveToTrans ();
        var parentCmd = new Command_SetParent (m_Player.cachedTransform, playerMovePos);
        parentCmd.Execute ();

        var posCmd = new Command_SetLocalPosition (m_Player.cachedTransform, Vector3.zero);
        posCmd.Execute ();

        var rotCmd = new Command_SetLocalRotation (m_Player.cachedTransform, Quaternion.Euler (Vector3.up));
        rotCmd.Execute ();

        if(CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID))
        {
            MoveCamera();
        }
    }

    void DisPlayerOneShotAnimationBehaviour() 
    {
        // Restores the same state as DisPlayerMoveAndAnimation, without the partner, kinematic and
        // effect steps.
        AmusementPlayer amuPlayer = AmusementData.GetAmusementGuestById (m_Player.RoleAttr.RoleID);
        if (amuPlayer != null) 
        {
            var stopCmd = new Command_StopPlayerAnimation (m_Player);
            stopCmd.Execute ();

            var parentCmd = new Command_SetParent (m_Player.cachedTransform, null);
            parentCmd.Execute ();

            var posCmd = new Command_SetLocalPosition (m_Player.cachedTransform, new Vector3 (amuPlayer.m_fPosX, amuPlayer.m_fPosY, amuPlayer.m_fPosZ));
            posCmd.Execute ();

            var rotCmd = new Command_SetLocalRotation (m_Player.cachedTransform, Quaternion.Euler (Vector3.up * amuPlayer.m_fOrient));
            rotCmd.Execute ();
        }

        if(CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID))
        {
            FreeCamera();
        }
    }

    void PlayerFollowDevice() 
    {
        // The player is hidden and carried by the device; no position is saved, because
        // DisPlayerFollowDevice places the player at a dock instead.
        m_Player.SendMessage ("HidePlayer", SendMessageOptions.DontRequireReceiver);

        Transform playerMovePos = m_SceneItem.SceneBehaviour.GetPlayerMoveToTrans ();
        var parentCmd = new Command_SetParent (m_Player.cachedTransform, playerMovePos);
        parentCmd.Execute ();

        var posCmd = new Command_SetLocalPosition (m_Player.cachedTransform, Vector3.zero);
        posCmd.Execute ();

        var rotCmd = new Command_SetLocalRotation (m_Player.cachedTransform, Quaternion.Euler (Vector3.up));
        rotCmd.Execute ();

        if(CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID))
        {
            MoveCamera();
        }

    }

    void DisPlayerFollowDevice() 
    {
        // The player is shown again before being placed at the dock.
        m_Player.SendMessage ("ShowPlayer", SendMessageOptions.DontRequireReceiver);
        
        if(CSceneBehaviour.Current != null)
        {
            AmusementScene amuScene = CSceneBehaviour.Current.gameObject.GetComponent<AmusementScene>();
            if(amuScene != null)
            {
                Transform dockTrans = null;
                if (m_SceneItem.IsTransport)
                {
                    // A dock is looked up only if the item at AmusementData.m_MeItemIndex exists;
                    // the dock comes from the event id saved in DoBehaviour.
                    ISceneItem theItem = CSceneBehaviour.Current.GetSceneObjByIndex(AmusementData.m_MeItemIndex);
                    if (theItem != null)
                    {
                        dockTrans = amuScene.GetCurDockTrans(m_PlayerTransport);
                    }
                }

                // The player is placed at the dock origin; when no dock was found, the parent is
                // null.
                var parentCmd = new Command_SetParent(m_Player.cachedTransform, dockTrans);
                parentCmd.Execute();

                var posCmd = new Command_SetLocalPosition(m_Player.cachedTransform, Vector3.zero);
                posCmd.Execute();

                var rotCmd = new Command_SetLocalRotation(m_Player.cachedTransform, Quaternion.Euler(Vector3.up));
                rotCmd.Execute();
            }
        }

        // The player ends with no parent, free of both the device and the dock.
        var playerParentCmd = new Command_SetParent(m_Player.cachedTransform, null);
        playerParentCmd.Execute();

        if(CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID))
        {
            FreeCamera();

            //登船后彻底和船分离, 再次请求同步协议
            m_Player.SendMessage("RequestSyncMoveInfo", SendMessageOptions.DontRequireReceiver);
        }
    }
    #region Pick Up Behaviour

    void PlayerPickUpBehaviour()
    {
        // Position and yaw are saved for DisPlayerPickUpBehaviour, and the current style is
        // swapped for PickUpItem.
        AmusementPlayer amuPlayer = AmusementData.GetAmusementGuestById(m_Player.RoleAttr.RoleID);
        if (amuPlayer != null)
        {
            amuPlayer.m_fPosX = m_Player.cachedTransform.position.x;
            amuPlayer.m_fPosY = m_Player.cachedTransform.position.y;
            amuPlayer.m_fPosZ = m_Player.cachedTransform.position.z;
            amuPlayer.m_fOrient = m_Player.cachedTransform.rotation.eulerAngles.y;
        }

        m_PrevStyleType = m_Player.CurrentStyle;
        m_Player.CurrentStyle = PlayerStyleType.PickUpItem;
        
        Transform playerMovePos = m_SceneItem.SceneBehaviour.GetPlayerMoveToTrans();
        var parentCmd = new Command_SetParent(m_Player.cachedTransform, playerMovePos);
        parentCmd.Execute();

        Vector3 playerPos = Vector3.zero;
        // The offset at the mount point comes from the item's PickUpItemBehaviour.PlayerPos, or
        // zero if the item has none.
        PickUpItemBehaviour itemBehaviour = m_SceneItem.Go.GetComponent<PickUpItemBehaviour>();
        if(itemBehaviour != null)
        {
            playerPos = itemBehaviour.PlayerPos;
        }

        var posCmd = new Command_SetLocalPosition(m_Player.cachedTransform, playerPos);
        posCmd.Execute();

        var rotCmd = new Command_SetLocalRotation(m_Player.cachedTransform, Quaternion.Euler(Vector3.up));
        rotCmd.Execute();

        if(CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID))
        {
            MoveCamera();
        }
    }

    void DisPlayerPickUpBehaviour()
    {
        // Restores the saved world position and yaw; the style is restored separately in
        // StopPickUpBehaviour.
        AmusementPlayer amuPlayer = AmusementData.GetAmusementGuestById(m_Player.RoleAttr.RoleID);
        if (amuPlayer != null)
        {
            var stopCmd = new Command_StopPlayerAnimation(m_Player);
            stopCmd.Execute();

            var parentCmd = new Command_SetParent(m_Player.cachedTransform, null);
            parentCmd.Execute();

            var posCmd = new Command_SetLocalPosition(m_Player.cachedTransform, new Vector3(amuPlayer.m_fPosX, amuPlayer.m_fPosY, amuPlayer.m_fPosZ));
            posCmd.Execute();

            var rotCmd = new Command_SetLocalRotation(m_Player.cachedTransform, Quaternion.Euler(Vector3.up * amuPlayer.m_fOrient));
            rotCmd.Execute();
        }

        if (CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID))
        {
            FreeCamera();
        }
    }

    #endregion

    #region effect
    /// <summary>
    /// 表白特效
    /// </summary>
    /// <param name="relationType"></param>
    private void PlayExpressLoveEffect(byte relationType)
    {
        // A couple relation plays the express-love particles and an owner relation plays the
        // show-love particles; any other relation plays none.
        ParticleSystem particleSys = null;
        if(relationType == (byte)PlayerRelationType.CUR_PLAYER_COUPLE)
        {
            particleSys = m_SceneItem.SceneBehaviour.GetExpressLoveEffect();            //情侣表白
        }
        else if(relationType == (byte)PlayerRelationType.CUR_PLAYER_OWNER)
        {
            particleSys = m_SceneItem.SceneBehaviour.GetShowLoveEffect();               //单人秀恩爱
        }

        if(particleSys != null)
        {
            // Looping is switched off so the particles play a single cycle.
            particleSys.loop = false;
            particleSys.Play();
        }
    }
    #endregion
    #endregion  //! 玩家控制
    
}
