/*
 * Player style for the studio scene. On awake it attaches a child capsule collider with a drag
 * component; once the body exists it repositions players through StudioData, registers a greeting
 * clip and queues it for players other than the main one. Pose clips are added under two name
 * lists, individual and group, so removal destroys exactly the clips this style added. Each play
 * method cross-fades a clip and then starts a coroutine that shifts the collider center along x
 * against the root bone. BeRemoved undoes all of it: the greeting clip, both clip lists and the
 * collider object.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Loader;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Studio;
using PrideLor.Client.Logic.Room;

public class PlayerStudioStyle : PlayerStyle
{
    /// <summary>
    /// Created by AddDragScript; FixedColliderPos moves its center, and RemoveDragScript destroys
    /// its game object and sets the field to null.
    /// </summary>
    CapsuleCollider m_CapsuleCollider;

    /// <summary>
    /// Names of clips added through AddAnimation, kept per action type so RemoveIndividualAnimation
    /// and RemoveGroupAnimation destroy only these.
    /// </summary>
    List<string> m_IndividualClips = new List<string>();
    List<string> m_GroupClips = new List<string>();

    /// <summary>
    /// Clip name under which the greeting animation is registered in OnBodyCreated and destroyed
    /// again in BeRemoved.
    /// </summary>
    private string Hello
    {
        get { return "Hello"; }
    }

    public PlayerStudioStyle()
    {
    }

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.Studio; }
    }

    public override PlayerMoveType StyleMoveType
    {
        get { return PlayerMoveType.Walk; }
    }

    public override bool NeedChatBubble
    {
        get { return false; }
    }

    private void Start()
    {
    }

    //-----------------------------------------------------------------------
    public override void OnAwake()
    {
        // The collider and drag component are added before the body check, so they exist even
        // while the body is not yet created.
        AddDragScript();
        // If the body already exists, the body-created setup runs now; otherwise it is not run
        // from here.
        if (OwnerPlayer != null && OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
    }

    //-----------------------------------------------------------------------
    public override void OnBodyCreated()
    {
        base.OnBodyCreated();

        StudioData.ChangePlayerPosition(StudioData.StudioState);
        StudioData.SetAllGuestLayer();
        if (OwnerPlayer.RoleTitle != null)
        {
            OwnerPlayer.RoleTitle.EnableTitle(StudioData.m_ShowTitle);
        }

        // The greeting clip is added only when studio animations are loaded and an animation
        // component exists.
        if (AnimationLoader.StudioAniExist && OwnerAni != null)
        {
            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HelloBoy),
                    Hello, WrapMode.Once, 3, 0.0f);
            }
            else
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HelloGirl),
                    Hello, WrapMode.Once, 3, 0.0f);
            }

            // The main player does not greet; other players queue the greeting after their current
            // clip.
            if (!CommonLogicData.IsMainPlayer(this.OwnerPlayer.RoleAttr.RoleID))
            {
                OwnerAni.CrossFadeQueued(Hello);
            }

            //只有显示大厅的时候，才会关闭场景
            if (StudioData.m_StudioBegin)
            {
                // This sits inside the animation-available branch, so without studio animations
                // ReturnToStudio is not called here even when m_StudioBegin is set.
                StudioData.ReturnToStudio();
            }
        }
    }

    public override void AddWalkAnimation()
    {
        // The mall UI check stays false when UnityLogic is absent.
        bool isMallUI = false;
        if (CommonLogicData.UnityLogic != null)
        {
            isMallUI = CommonLogicData.UnityLogic.IsInShowUI(UIFlag.ui_mall);
        }

        // The transform idle animation is used unless the mall UI is open; otherwise a looping,
        // sex-specific stand clip is registered under the Stand state name.
        if (IsNeedTransIdleAni && !isMallUI)
        {
            UseTransformAnimation();
        }
        else
        {
            if (OwnerAni != null)
            {
                if (OwnerPlayer.RoleAttr.IsBoy)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_A),
                        AniMoveState.Stand.ToString(), WrapMode.Loop, 1, 1f);
                }
                else
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_A),
                        AniMoveState.Stand.ToString(), WrapMode.Loop, 1, 1f);
                }

                // Only the main player cross-fades to stand right away.
                if (CommonLogicData.IsMainPlayer(this.OwnerPlayer.RoleAttr.RoleID))
                {
                    OwnerAni.CrossFade(AniMoveState.Stand.ToString());
                }
            }
            else
            {
                Debug.Log("Add Walk Animation Error: OwnerAni is null");
            }
        }
    }

    public override void RemoveWalkAnimation()
    {
        // The base removal runs first, then the Stand clip that AddWalkAnimation registered is
        // destroyed.
        base.RemoveWalkAnimation();

        if (OwnerAni != null)
        {
            OwnerAni.DestroyClip(AniMoveState.Stand.ToString());
        }
    }

    //-----------------------------------------------------------------------
    /// <summary>
    /// 玩家移除时
    /// </summary>
    public override void BeRemoved()
    {
        // Cleanup order is base first, then the greeting clip, both pose lists and finally the
        // drag collider object.
        base.BeRemoved();
        if (OwnerAni != null)
        {
            OwnerAni.DestroyClip(Hello);
        }

        RemoveIndividualAnimation();
        RemoveGroupAnimation();        
        RemoveDragScript();
    }

    #region Action Animation

    /// <summary>
    /// 添加个人动作
    /// </summary>
    public void AddIndividualAnimation()
    {
        //使用共同的动画
        List<PrideLor.Client.Data.Pose.PoseInfo> poseList = StaticData.PoseMgr.GetPoseList(CommonLogicData.MainPlayer.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female);
        // Poses are chosen by the main player's sex rather than the owner's, and each pose's
        // animation name serves as both the source and the clip name.
        bool isBoy = CommonLogicData.MainPlayer.RoleAttr.IsBoy;
        for (int i = 0; i < poseList.Count; ++i)
        {
            string actionAnimation = poseList[i].StrAniName;
            AddAnimation(actionAnimation, actionAnimation, StudioActionType.Individual);
        }
    }

    /// <summary>
    /// 添加团队动作
    /// </summary>
    /// <param name="groupActionId">动作ID</param>
    /// <param name="playerInfo">动作时的位置</param>
    /// <param name="studioType">快速动作类型</param>
    public void AddGroupAnimation(int groupActionId, StudioPlayerInfo playerInfo, StudioType studioType)
    {
        //1. 添加玩家当前位置动作
        Sex_Type playerSex = StudioData.GetPlayerSexType(playerInfo.m_Player);
        // The group clip name is a sex-specific prefix plus the position's animation name from the
        // studio group action table.
        string studioAniDiction = (playerSex == Sex_Type.Male) ? AnimationLoader.StudioMultiBoy : AnimationLoader.StudioMultiGirl;

        string actionClipName = string.Empty;
        if (studioType == StudioType.Lover)
        {
            // For Lover actions the position comes from sex, male 0 and female 1, ignoring
            // playerInfo.m_Position; for example, a female in action 5 gets the girl prefix plus
            // that action's m_Pos2Ani.
            int newPosID = (playerSex == Sex_Type.Male) ? 0 : 1;
            actionClipName = studioAniDiction + GetGroupClipNameByPos((uint)groupActionId, (byte)newPosID);
        }
        else
        {
            actionClipName = studioAniDiction + GetGroupClipNameByPos((uint)groupActionId, playerInfo.m_Position);
        }
        
        AddAnimation(actionClipName, actionClipName, StudioActionType.Group);
    }

    /// <summary>
    /// 播放单人动作
    /// </summary>
    /// <param name="aniName">动作名称</param>
    public void PlaySingleAnimation(string aniName)
    {
        if (OwnerAni != null)
        {
            // StopAll stops other clips while this one fades in over 0.3 seconds; the collider
            // correction is started even when OwnerAni is null.
            OwnerAni.CrossFade(aniName, 0.3f, UnityEngine.PlayMode.StopAll);
        }
        StartCoroutine(FixedColliderPos());
    }

    /// <summary>
    /// 播放合体动作
    /// </summary>
    /// <param name="index">动作ID</param>
    /// <param name="playerInfo">当前位置信息</param>
    /// <param name="studioType">小动画类型</param>
    public void PlayerGroupAnimation(int index, StudioPlayerInfo playerInfo, StudioType studioType)
    {
        // The clip name is built exactly as in AddGroupAnimation, so it matches the clip
        // registered there for the same arguments.
        Sex_Type playerSex = StudioData.GetPlayerSexType(playerInfo.m_Player);
        string studioAniDiction = (playerSex == Sex_Type.Male) ? AnimationLoader.StudioMultiBoy : AnimationLoader.StudioMultiGirl;

        string actionClipName = string.Empty;
        if (studioType == StudioType.Lover)
        {
            int newPosID = (playerSex == Sex_Type.Male) ? 0 : 1;
            actionClipName = studioAniDiction + GetGroupClipNameByPos((uint)index, (byte)newPosID);
        }
        else
        {
            actionClipName = studioAniDiction + GetGroupClipNameByPos((uint)index, playerInfo.m_Position);
        }
        if (OwnerAni != null)
        {
            OwnerAni.CrossFade(AniMoveState.Stand.ToString(), 0.3f, UnityEngine.PlayMode.StopAll);
            OwnerAni.CrossFade(actionClipName, 0.3f, UnityEngine.PlayMode.StopAll);
        }
        StartCoroutine(FixedColliderPos());
    }

    /// <summary>
    /// 播放默认动作
    /// </summary>
    public void PlayerDefaultAnimation()
    {
        if (OwnerAni != null)
        {
            OwnerAni.CrossFade(AniMoveState.Stand.ToString(), 0.3f, UnityEngine.PlayMode.StopAll);
        }
        StartCoroutine(FixedColliderPos());
    }

    /// <summary>
    /// 根据位置ID,获取动作的Clip名称
    /// </summary>
    /// <param name="index">动作ID</param>
    /// <param name="posId">位置ID</param>
    /// <returns></returns>
    private string GetGroupClipNameByPos(uint index,byte posId)
    {
        // Returns empty when the action ID is unknown or posId is above 3, in which case callers
        // get only the sex prefix as the clip name; posId 0 to 3 map to m_Pos1Ani to m_Pos4Ani.
        string result = string.Empty;
        CStudioGroupActionInfo tmpInfo = StaticData.StudioInfoMgr.GetStudioActionGroupByID(index);
        if (tmpInfo != null)
        {
            if (posId == 0)
            {
                result = tmpInfo.m_Pos1Ani;
            }
            else if (posId == 1)
            {
                result = tmpInfo.m_Pos2Ani;
            }
            else if (posId == 2)
            {
                result = tmpInfo.m_Pos3Ani;
            }
            else if (posId == 3)
            {
                result = tmpInfo.m_Pos4Ani;
            }
        }

        return result;
    }

    //-----------------------------------------------------------------------

    /// <summary>
    /// 移除个人动作
    /// </summary>
    public void RemoveIndividualAnimation()
    {
        if (OwnerAni != null)
        {
            // Each stored name is destroyed and then the list is cleared; when OwnerAni is null
            // the list is left as it is.
            int count = m_IndividualClips.Count;
            for (int i = 0; i < count; i++) 
            {
                OwnerAni.DestroyClip(m_IndividualClips[i]);
            }
            m_IndividualClips.Clear();
        }
    }

    /// <summary>
    /// 移除团体动作
    /// </summary>
    public void RemoveGroupAnimation()
    {
        if (OwnerAni != null)
        {
            int count = m_GroupClips.Count;
            for (int i = 0; i < count; i++)
            {
                OwnerAni.DestroyClip(m_GroupClips[i]);
            }
            m_GroupClips.Clear();
        }
    }
    #endregion

    #region Private Methods
    private void AddAnimation(string aniName, string clipName, StudioActionType actionType)
    {
        if (OwnerAni != null)
        {
            // Pose clips use ClampForever so they hold their last frame; names are recorded only
            // when the clip was actually added, that is, when OwnerAni exists.
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(aniName), clipName, WrapMode.ClampForever, 2, 1f);

            if (actionType == StudioActionType.Individual)
            {
                m_IndividualClips.Add(clipName);
            }
            else if (actionType == StudioActionType.Group)
            {
                m_GroupClips.Add(clipName);
            }
        }
    }

    private void AddDragScript()
    {
        GameObject ownerGameObject = OwnerPlayer.gameObject;

        // The child sits at the owner's origin on the Player layer and carries the drag collider
        // and Studio_PlayerDragItem.
        GameObject roleObj = new GameObject();
        roleObj.transform.parent = ownerGameObject.transform;
        roleObj.transform.localPosition = Vector3.zero;
        roleObj.transform.localScale = Vector3.one;
        roleObj.layer = (int)GameLayer.Player;
        m_CapsuleCollider = roleObj.AddComponent<CapsuleCollider>();
        // Vertical capsule (direction 1 is the Y axis), 2.2 tall with radius 0.25 and centered 1
        // up, so it spans about y -0.1 to 2.1.
        m_CapsuleCollider.center = new Vector3(0, 1, 0);
        m_CapsuleCollider.radius = 0.25f;
        m_CapsuleCollider.height = 2.2f;
        m_CapsuleCollider.direction = 1;

        roleObj.AddComponent<Studio_PlayerDragItem>();
    }

    private void RemoveDragScript()
    {
        GameObject ownerGameObject = OwnerPlayer.gameObject;

        // The whole child object is destroyed, not just the collider; the field is nulled
        // regardless, so a second call destroys nothing.
        if (ownerGameObject != null && m_CapsuleCollider != null)
        {
            GameObject.Destroy(m_CapsuleCollider.gameObject);
        }
        m_CapsuleCollider = null;
    }

    /// <summary>
    /// 碰撞体位置调整协同程序
    /// </summary>
    /// <returns></returns>
    IEnumerator FixedColliderPos()
    {
        // In a Unity coroutine, yielding an integer waits one frame, so the root bone is read
        // after the new clip has had a frame to start.
        yield return 2;

        Vector3 pos = m_CapsuleCollider.center;
        PlayerBase gtNewPlayer = OwnerPlayer;
        // Center x becomes the negated root bone x while y and z are kept; for example, root bone
        // x 0.3 with the initial center gives (-0.3, 1, 0).
        pos.x = -1f * gtNewPlayer.RootBonePos.x;
        m_CapsuleCollider.center = pos;
    }
    #endregion
}
