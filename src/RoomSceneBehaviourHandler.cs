/*
 * Drives a player's use of a room scene item: entering or choosing a device, visiting an item for
 * a one-shot animation, and riding a transport device, then undoes each when the behaviour stops.
 * DoBehaviour and StopBehaviour each clear the player and item fields, reload them from a
 * SceneBehaviourParam, and switch on the item's BehaviourID to pick a matching pair of start and
 * undo methods. The start methods save the player's world position and yaw in the RoomPlayer
 * record, parent the player to the item's move-to transform and play animations. The undo methods
 * stop animations, unparent the player and put the saved pose back. For the main player, the
 * camera is also parented to the item and later restored from the rotation saved in m_OrgCamera.
 * Because undo relies on fields and records written during start, a stop is expected for the same
 * player and item that started.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Loader;
using UnityEngine;


public class RoomSceneBehaviourHandler : MonoBehaviour
{
    /// <summary>
    /// Player and item of the behaviour being handled. Both are replaced on every DoBehaviour or
    /// StopBehaviour call and nulled by Clear, so only one player and item are tracked at a time.
    /// </summary>
    private PlayerBase m_Player = null;
    private PrideLor.Client.Common.ISceneItem m_SceneItem = null;
    /// <summary>
    /// World rotation of the camera, saved by MoveCamera and applied back by FreeCamera. It is
    /// reset to this all-zero value after each restore.
    /// </summary>
    private Quaternion m_OrgCamera = new Quaternion(0f, 0f, 0f, 0f);
    /// <summary>
    /// Asset name of the couple effect being loaded, kept so DisPlayerMoveAndAnimation can release
    /// it with the same name and callback.
    /// </summary>
    private string m_strCoupleEffect = null;
    /// <summary>
    /// Instance created from the couple effect asset when its async load completes.
    /// DisPlayerMoveAndAnimation destroys it.
    /// </summary>
    private GameObject m_coupleEffectObj = null;

    /// <summary>
    /// Starts the item's behaviour for param.m_Player. Nothing happens when the item or its
    /// SceneBehaviour is null, or when the BehaviourID has no case below. In each handled case, if
    /// the player is the local one (its RoleID matches RoomData.Me), a PrepareUseRoomItem message
    /// carrying the item's UI type is sent first to components on this GameObject, with no receiver
    /// required.
    /// </summary>
    private void DoBehaviour(SceneBehaviourParam param)
    {
        Clear();
        m_Player = param.m_Player;
        m_SceneItem = param.m_SceneItem;

        if (m_SceneItem != null &&
            m_SceneItem.SceneBehaviour != null)
        {
            switch (m_SceneItem.SceneBehaviour.BehaviourID)
            {
                case BehaviourID.PlayerEnterDevice:
                    {
                        if (m_Player.RoleAttr.RoleID == RoomData.Me.RoleID)
                        {
                            gameObject.SendMessage("PrepareUseRoomItem",
                                m_SceneItem.SceneBehaviour.BehaviourUIType,
                                SendMessageOptions.DontRequireReceiver);
                        }
                        // Transport devices hide the player and carry them on the device. Other
                        // devices seat the player with looping animations, possibly as a couple.
                        if (m_SceneItem.IsTransport)
                        {
                            PlayerFollowDevice();
                        }
                        else
                        {
                            PlayerMoveAndAnimation(param.m_PartnerType);
                        }
                    }
                    break;

                case BehaviourID.PlayerVisitItemAtPos:
                    {
                        if (m_Player.RoleAttr.RoleID == RoomData.Me.RoleID)
                        {
                            gameObject.SendMessage("PrepareUseRoomItem",
                                m_SceneItem.SceneBehaviour.BehaviourUIType,
                                SendMessageOptions.DontRequireReceiver);
                        }
                        // Visiting plays a non-looping animation for param.m_Duration instead of
                        // the looped one used for devices.
                        PlayerOneShotAnimationBehaviour(param.m_Duration);
                    }
                    break;

                case BehaviourID.PlayerChooseDevice:
                    {
                        if (m_Player.RoleAttr.RoleID == RoomData.Me.RoleID)
                        {
                            gameObject.SendMessage("PrepareUseRoomItem",
                                m_SceneItem.SceneBehaviour.BehaviourUIType,
                                SendMessageOptions.DontRequireReceiver);
                        }
                        PlayerMoveAndAnimation(param.m_PartnerType);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Undoes what DoBehaviour started, choosing the undo method by the same BehaviourID, so the
    /// param must name the item the player started with. FinishUseRoomItem goes to this GameObject
    /// only for the local player, and only after the pose is restored.
    /// </summary>
    private void StopBehaviour(SceneBehaviourParam param)
    {
        Clear();
        m_Player = param.m_Player;
        m_SceneItem = param.m_SceneItem;

        if (m_SceneItem != null &&
            m_SceneItem.SceneBehaviour != null)
        {
            switch (m_SceneItem.SceneBehaviour.BehaviourID)
            {
                case BehaviourID.PlayerEnterDevice:
                    {
                        if (m_SceneItem.IsTransport)
                        {
                            DisPlayerFollowDevice();
                        }
                        else
                        {
                            DisPlayerMoveAndAnimation();
                        }
                        // Unlike the other cases, entering a device also needs a known room type
                        // before FinishUseRoomItem is sent.
                        if (RoomData.RoomType != CreateRoomType.Unknown &&
                        m_Player.RoleAttr.RoleID == RoomData.Me.RoleID)
                        {
                            gameObject.SendMessage("FinishUseRoomItem",
                                SendMessageOptions.DontRequireReceiver);
                        }
                    }
                    break;

                case BehaviourID.PlayerVisitItemAtPos:
                    {
                        DisPlayerOneShotAnimationBehaviour();
                        if (m_Player.RoleAttr.RoleID == RoomData.Me.RoleID)
                        {
                            gameObject.SendMessage("FinishUseRoomItem",
                                SendMessageOptions.DontRequireReceiver);
                        }
                    }
                    break;

                case BehaviourID.PlayerChooseDevice:
                    {
                        DisPlayerMoveAndAnimation();
                        if (m_Player.RoleAttr.RoleID == RoomData.Me.RoleID)
                        {
                            gameObject.SendMessage("FinishUseRoomItem",
                                SendMessageOptions.DontRequireReceiver);
                        }
                    }
                    break;
            }
        }
    }

    private void OnDestroy()
    {
        Clear();
    }

    /// <summary>
    /// Only drops the references. It does not stop animations, detach the player or restore the
    /// camera.
    /// </summary>
    private void Clear()
    {
        m_Player = null;
        m_SceneItem = null;
    }

    /// <summary>
    /// Attaches the camera to the item's move-to transform and sets its local rotation from the
    /// item's CameraRotate Euler angles. The world rotation is saved first, because parenting
    /// changes what a local rotation means and FreeCamera must restore the world value. Does
    /// nothing if there is no current scene behaviour or camera control.
    /// </summary>
    private void MoveCamera()
    {
        if (CSceneBehaviour.Current != null && 
            CSceneBehaviour.Current.CameraControl != null)
        {
            m_OrgCamera = CSceneBehaviour.Current.CameraControl.Trans.rotation;

            Transform transMove = m_SceneItem.SceneBehaviour.GetPlayerMoveToTrans();
            Command_SetParent setParentCommand = new Command_SetParent(
                CSceneBehaviour.Current.CameraControl.Trans, transMove);
            setParentCommand.Execute();

            Command_SetLocalRotation command = new Command_SetLocalRotation(
                CSceneBehaviour.Current.CameraControl.Trans,
                Quaternion.Euler(m_SceneItem.CameraRotate));
            command.Execute();

            // For device ID 5, the camera is detached right after being rotated, so it keeps that
            // orientation but does not move with the item.
            if (m_SceneItem.DeviceID == 5)
            {
                Command_SetParent setParentCommand2 = new Command_SetParent(
                    CSceneBehaviour.Current.CameraControl.Trans, null);
                setParentCommand2.Execute();
            }
            else if (m_SceneItem.IsTransport)
            {
                // For transports, the spring follow loses its target, so the camera stays with the
                // device instead of being pulled toward the player. Cameras that are not a
                // CSceneCamera skip this step.
                CSceneCamera baseCam = CSceneBehaviour.Current.CameraControl as CSceneCamera;
                if (baseCam != null)
                {
                    baseCam.SpringControl.PlayerTran = null;
                }
            }
        }
    }

    /// <summary>
    /// Reverses MoveCamera. With no parent, setting the local rotation to the saved world rotation
    /// puts the camera back as it was. It reads m_SceneItem, so it must run while the item field is
    /// still set.
    /// </summary>
    private void FreeCamera()
    {
        if (CSceneBehaviour.Current != null &&
            CSceneBehaviour.Current.CameraControl != null)
        {
            Command_SetParent setParentCommand = new Command_SetParent(
                CSceneBehaviour.Current.CameraControl.Trans, null);
            setParentCommand.Execute();

            Command_SetLocalRotation command = new Command_SetLocalRotation(
                CSceneBehaviour.Current.CameraControl.Trans,
                m_OrgCamera);
            command.Execute();

            if (m_SceneItem.IsTransport)
            {
                CSceneCamera baseCam = CSceneBehaviour.Current.CameraControl as CSceneCamera;
                if (baseCam != null)
                {
                    // The spring follow is pointed back at the main player's transform, undoing
                    // the null set in MoveCamera.
                    baseCam.SpringControl.PlayerTran = CommonLogicData.MainPlayer.cachedTransform;
                }
            }

            m_OrgCamera = new Quaternion(0f, 0f, 0f, 0f);
        }
    }

    /// <summary>
    /// Seats m_Player on the item and loops animations. relationType (param.m_PartnerType) picks
    /// the couple animations. If the behaviour returns null or empty for that type, the solo boy or
    /// girl animation is used instead.
    /// </summary>
    private void PlayerMoveAndAnimation(byte relationType)
    {
        // The world position and yaw are saved to the RoomPlayer record before reparenting, so
        // DisPlayerMoveAndAnimation can put the player back at the same spot.
        RoomPlayer player = RoomData.GetPlayerByID(m_Player.RoleAttr.RoleID).mRoomPlayer;
        if (player != null)
        {
            player.m_fPosX = m_Player.cachedTransform.position.x;
            player.m_fPosY = m_Player.cachedTransform.position.y;
            player.m_fPosZ = m_Player.cachedTransform.position.z;
            player.m_fOrient = m_Player.cachedTransform.rotation.eulerAngles.y;
        }

        string boyAnimation = m_SceneItem.SceneBehaviour.GetBoyAnimation();
        string girlAnimation = m_SceneItem.SceneBehaviour.GetGirlAnimation();
        string boyCoupleAniamtion = m_SceneItem.SceneBehaviour.GetBoyCoupleAnimation(relationType);
        string girlCoupleAnimation = m_SceneItem.SceneBehaviour.GetGirlCoupleAnimation(relationType);
        if (string.IsNullOrEmpty(boyCoupleAniamtion))
        {
            boyCoupleAniamtion = boyAnimation;
        }
        if (string.IsNullOrEmpty(girlCoupleAnimation))
        {
            girlCoupleAnimation = girlAnimation;
        }
        // Only the first other player on the same item index is treated as the partner.
        List<uint> playerRoleIds = RoomData.GetOtherPlayerOnItem(
            m_SceneItem.ItemIndex, m_Player.RoleAttr.RoleID);
        if (playerRoleIds.Count > 0)
        {
            PlayerBase partner = RoomData.GetRoomPlayerByID(playerRoleIds[0]);
            if (partner != null)
            {
                RoomPlayer partenr_room_player = RoomData.GetPlayerByID(partner.RoleAttr.RoleID).mRoomPlayer;
                // In a couple, the role comes from m_IsInviter rather than gender: the inviter
                // plays the boy couple animation and the other player plays the girl one. For
                // example, if only the partner is the inviter, the partner gets the boy couple
                // animation and m_Player gets the girl one.
                string animation = player.m_IsInviter ? boyCoupleAniamtion : girlCoupleAnimation;
                string partner_animation = partenr_room_player.m_IsInviter ? boyCoupleAniamtion : girlCoupleAnimation;

                Command_PlayerAnimation playerAnimCommand = new Command_PlayerAnimation(
                    m_Player, animation, 0f, WrapMode.Loop);
                playerAnimCommand.Execute();

                Command_PlayerAnimation partnerAnimCommand = new Command_PlayerAnimation(
                    partner, partner_animation, 0f, WrapMode.Loop);
                partnerAnimCommand.Execute();

                if (m_SceneItem.SceneBehaviour.BehaviourID == BehaviourID.PlayerExpressLoveOnDevice)
                {
                    PlayExpressLoveEffect(relationType);
                }

                // The couple effect is added only when one of the two players has the role ID in
                // the local couple info. The effect is instantiated later, when the async load
                // calls CallBackSceneEffect.
                uint mainPlayerRoleId = CoupleData.m_MyCoupleInfo.m_CoupleRoleId;
                if (mainPlayerRoleId == partner.RoleAttr.RoleID || mainPlayerRoleId == m_Player.RoleAttr.RoleID)
                {
                    Messenger<int>.Broadcast("QuestCoupleSceneEffect", 0, MessengerMode.DONT_REQUIRE_LISTENER);
                    m_strCoupleEffect = "pr_skzt_couple_effect";
                    EffectLoader.LoadEffectAsync(m_strCoupleEffect, CallBackSceneEffect);
                }
            }
            else
            {
                // If the partner ID cannot be resolved to a player, m_Player falls back to a solo
                // animation chosen by gender.
                string animation = m_Player.RoleAttr.IsBoy ? boyAnimation : girlAnimation;
                Command_PlayerAnimation playerAnimCommand = new Command_PlayerAnimation(
                    m_Player, animation, 0f, WrapMode.Loop);
                playerAnimCommand.Execute();
            }
        }
        else
        {
            string animation = m_Player.RoleAttr.IsBoy ? boyAnimation : girlAnimation;
            Command_PlayerAnimation playerAnimCommand = new Command_PlayerAnimation(
                m_Player, animation, 0f, WrapMode.Loop);
            playerAnimCommand.Execute();
        }

        // Parenting to the move-to transform and zeroing the local position places the player on
        // the item's anchor, and the player then moves with it.
        Transform transMove = m_SceneItem.SceneBehaviour.GetPlayerMoveToTrans();
        Command_SetParent  setParentCommand = new Command_SetParent(
            m_Player.cachedTransform, transMove);
        setParentCommand.Execute();

        Command_SetLocalPosition setLocalPosCommand = new Command_SetLocalPosition(
            m_Player.transform, Vector3.zero);
        setLocalPosCommand.Execute();

        Command_SetLocalRotation setLocalRotCommand = new Command_SetLocalRotation(
            m_Player.cachedTransform, Quaternion.Euler(Vector3.up));
        setLocalRotCommand.Execute();

	    // For items that need it, the kinematic flag is set through the amusement style. A style
	    // of another type is left unchanged.
	    if (m_SceneItem.NeedKinematic)
	    {
	      if(null != m_Player.RoleStyle)
	      {
	        PlayerAmusementStyle style = (m_Player.RoleStyle) as PlayerAmusementStyle;
	        if(null != style)
	        {
	          style.SetKinematic(true);
	        }
	      }
	      else
	      {
	        Debug.Log("PlayerMoveAndAnimation: player style is null");
	      }
	   } 

        // Only the main player's own use moves the camera.
        if (CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID))
        {
            MoveCamera();
        }
    }
      
    /// <summary>
    /// Runs when the couple effect asset finishes loading. The instance is placed at the origin of
    /// the item's couple effect transform with no local rotation. If the source cannot be found,
    /// nothing is created.
    /// </summary>
    private void CallBackSceneEffect(string strAsset)
    {
        GameObject coupleEffectSource = EffectLoader.GetEffectSource(strAsset);
        if (coupleEffectSource != null)
        {
            m_coupleEffectObj = GameObject.Instantiate(coupleEffectSource) as GameObject;
            m_coupleEffectObj.transform.parent = m_SceneItem.TransCoupleEffect;
            m_coupleEffectObj.transform.localPosition = Vector3.zero;
            m_coupleEffectObj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        }
    }

    /// <summary>
    /// Reverses PlayerMoveAndAnimation, and the pose restore is skipped when there is no RoomPlayer
    /// record. After unparenting, the saved world position and yaw are applied as local values,
    /// which equal world values once there is no parent.
    /// </summary>
    private void DisPlayerMoveAndAnimation()
    {
        RoomPlayer player = RoomData.GetPlayerByID(m_Player.RoleAttr.RoleID).mRoomPlayer;
        if (player != null)
        {
            Command_StopPlayerAnimation stopAnimCommand = new Command_StopPlayerAnimation(m_Player);
            stopAnimCommand.Execute();

            Command_SetParent  setParentCommand = new Command_SetParent(
                m_Player.cachedTransform, null);
            setParentCommand.Execute();

            Command_SetLocalPosition setLocalPosCommand = new Command_SetLocalPosition(
                m_Player.cachedTransform, new Vector3(player.m_fPosX, player.m_fPosY, player.m_fPosZ));
            setLocalPosCommand.Execute();

            Command_SetLocalRotation setLocalRotCommand = new Command_SetLocalRotation(
                m_Player.cachedTransform, Quaternion.Euler(Vector3.up * player.m_fOrient));
            setLocalRotCommand.Execute();

	        // Here the kinematic flag is cleared through the room style type. A style of another
	        // type is left unchanged.
	        if (m_SceneItem.NeedKinematic)
	        {
	          if(null != m_Player.RoleStyle)
	          {
	            PlayerRoomStyle style = (m_Player.RoleStyle) as PlayerRoomStyle;
	            if(null != style)
	            {
	              style.SetKinematic(false);
	            }
	          }
	          else
	          {
	            Debug.Log("DisPlayerMoveAndAnimation: player style is null");
	          }
	        }
        }

        // A partner still on the item is switched from the couple animation back to the solo
        // animation for their gender.
        List<uint> playerRoleIds = RoomData.GetOtherPlayerOnItem(
            m_SceneItem.ItemIndex, m_Player.RoleAttr.RoleID);
        if (playerRoleIds.Count > 0)
        {
            PlayerBase partner = RoomData.GetRoomPlayerByID(playerRoleIds[0]);
            if (partner != null)
            {
                string boyAnimation = m_SceneItem.SceneBehaviour.GetBoyAnimation();
                string girlAnimation = m_SceneItem.SceneBehaviour.GetGirlAnimation();
                string animation = partner.RoleAttr.IsBoy ? boyAnimation : girlAnimation;
                Command_PlayerAnimation playerAnimCommand = new Command_PlayerAnimation(
                    partner, animation, 0f, WrapMode.Loop);
                playerAnimCommand.Execute();        
            }
        }

        // The effect instance is destroyed first, then the asset is released under the name and
        // callback it was loaded with. Both fields are cleared, so a second call does nothing
        // here.
        if (m_coupleEffectObj != null)
        {
            GameObject.Destroy(m_coupleEffectObj);
            m_coupleEffectObj = null;
        }
        if (!string.IsNullOrEmpty(m_strCoupleEffect))
        {
            EffectLoader.ReleaseEffect(m_strCoupleEffect, CallBackSceneEffect);
            m_strCoupleEffect = null;
        }

        // The camera is restored only for the main player, matching the MoveCamera call on the way
        // in.
        if (CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID))
        {
            FreeCamera();
        }
    }

    /// <summary>
    /// Works like PlayerMoveAndAnimation but for a single player. It saves the pose, plays the
    /// animation for the player's gender once (WrapMode.Once) for the given duration, then parents
    /// the player on the item anchor. There is no partner, couple effect or kinematic handling.
    /// </summary>
    private void PlayerOneShotAnimationBehaviour(float duration)
    {
        RoomPlayer player = RoomData.GetPlayerByID(m_Player.RoleAttr.RoleID).mRoomPlayer;
        if (player != null)
        {
            player.m_fPosX = m_Player.cachedTransform.position.x;
            player.m_fPosY = m_Player.cachedTransform.position.y;
            player.m_fPosZ = m_Player.cachedTransform.position.z;
            player.m_fOrient = m_Player.cachedTransform.rotation.eulerAngles.y;
        }

        string boyAnimation = m_SceneItem.SceneBehaviour.GetBoyAnimation();
        string girlAnimation = m_SceneItem.SceneBehaviour.GetGirlAnimation();
        string animation = m_Player.RoleAttr.IsBoy ? boyAnimation : girlAnimation;
        Command_PlayerAnimation playerAnimCommand = new Command_PlayerAnimation(
            m_Player, animation, duration, WrapMode.Once);
        playerAnimCommand.Execute();

        Transform transMove = m_SceneItem.SceneBehaviour.GetPlayerMoveToTrans();
        Command_SetParent setParentCommand = new Command_SetParent(
            m_Player.cachedTransform, transMove);
        setParentCommand.Execute();

        Command_SetLocalPosition setLocalPosCommand = new Command_SetLocalPosition(
            m_Player.cachedTransform, Vector3.zero);
        setLocalPosCommand.Execute();

        Command_SetLocalRotation setLocalRotCommand = new Command_SetLocalRotation(
            m_Player.cachedTransform, Quaternion.Euler(Vector3.up));
        setLocalRotCommand.Execute();

        if (CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID))
        {
            MoveCamera();
        }
    }

    /// <summary>
    /// Stops the animation and puts the player back at the saved pose, as in
    /// DisPlayerMoveAndAnimation, then restores the camera for the main player.
    /// </summary>
    private void DisPlayerOneShotAnimationBehaviour()
    {
        RoomPlayer player = RoomData.GetPlayerByID(m_Player.RoleAttr.RoleID).mRoomPlayer;
        if (player != null)
        {
            Command_StopPlayerAnimation stopAnimCommand = new Command_StopPlayerAnimation(m_Player);
            stopAnimCommand.Execute();

            Command_SetParent setParentCommand = new Command_SetParent(
                m_Player.cachedTransform, null);
            setParentCommand.Execute();

            Command_SetLocalPosition setLocalPosCommand = new Command_SetLocalPosition(
                m_Player.cachedTransform, new Vector3(player.m_fPosX, player.m_fPosY, player.m_fPosZ));
            setLocalPosCommand.Execute();

            Command_SetLocalRotation setLocalRotCommand = new Command_SetLocalRotation(
                m_Player.cachedTransform, Quaternion.Euler(Vector3.up * player.m_fOrient));
            setLocalRotCommand.Execute();
        }

        if (CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID))
        {
            FreeCamera();
        }
    }

    /// <summary>
    /// Used for transports. The player is hidden through a HidePlayer message and attached to the
    /// item's anchor so it rides along. The main player's camera follows the device.
    /// </summary>
    private void PlayerFollowDevice()
    {
        m_Player.SendMessage("HidePlayer", SendMessageOptions.DontRequireReceiver);

        Transform transMove = m_SceneItem.SceneBehaviour.GetPlayerMoveToTrans();
        Command_SetParent setParentCommand = new Command_SetParent(
            m_Player.cachedTransform, transMove);
        setParentCommand.Execute();

        Command_SetLocalPosition setLocalPosCommand = new Command_SetLocalPosition(
            m_Player.cachedTransform, Vector3.zero);
        setLocalPosCommand.Execute();

        Command_SetLocalRotation setLocalRotCommand = new Command_SetLocalRotation(
            m_Player.cachedTransform, Quaternion.Euler(Vector3.up));
        setLocalRotCommand.Execute();

        if (CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID))
        {
            MoveCamera();
        }
    }

    /// <summary>
    /// Shows the player again and, when the current scene has a RoomScene component, parents them
    /// at the origin of the undersea boat dock transform for transports. The final unparent keeps
    /// that world position, so the player is left standing at the dock with no parent. Without a
    /// RoomScene, the player is only unparented where they are.
    /// </summary>
    private void DisPlayerFollowDevice()
    {
        m_Player.SendMessage("ShowPlayer", SendMessageOptions.DontRequireReceiver);

        if (CSceneBehaviour.Current != null)
        {
            RoomScene roomScene = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();
            if (roomScene != null)
            {
                Transform parent = null;
                if (m_SceneItem.IsTransport)
                {
                    parent = roomScene.GetUnderseaBoatDockTrans();
                }

                Command_SetParent setParentCommand = new Command_SetParent(
                    m_Player.cachedTransform, parent);
                setParentCommand.Execute();

                Command_SetLocalPosition setLocalPosCommand = new Command_SetLocalPosition(
                    m_Player.cachedTransform, Vector3.zero);
                setLocalPosCommand.Execute();

                Command_SetLocalRotation setLocalRotCommand = new Command_SetLocalRotation(
                    m_Player.cachedTransform, Quaternion.Euler(Vector3.up));
                setLocalRotCommand.Execute();
            }
        }

        Command_SetParent setParentCommand2 = new Command_SetParent(
            m_Player.cachedTransform, null);
        setParentCommand2.Execute();

        if (CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID))
        {
            FreeCamera();
            // After the camera is restored, a RequestSyncMoveInfo message goes to the main player,
            // with no receiver required.
            m_Player.SendMessage("RequestSyncMoveInfo", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Plays one of the item's two effects once, picked by relation type: the couple type gets the
    /// express-love effect and the owner type gets the show-love effect. Any other relation type,
    /// or a null effect, plays nothing.
    /// </summary>
    private void PlayExpressLoveEffect(byte relationType)
    {
        ParticleSystem effect = null;
        if (relationType == (byte)PlayerRelationType.CUR_PLAYER_COUPLE)
        {
            effect = m_SceneItem.SceneBehaviour.GetExpressLoveEffect();
        }
        else if (relationType == (byte)PlayerRelationType.CUR_PLAYER_OWNER)
        {
            effect = m_SceneItem.SceneBehaviour.GetShowLoveEffect();
        }

        if (effect != null)
        {
            effect.loop = false;
            effect.Play();
        }
    }
}
