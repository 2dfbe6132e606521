/*
 * Fills the hall-of-fame scene with players from LWStarData.FameRoleInfoList. On entry it first
 * maps the current scene's stand groups to position types: group 0 holds player slots and group 1
 * holds click colliders. It then moves the main player to a position from
 * ObjectPositionData.RegistModelPosition. Last, it builds the listed players one after another:
 * logic and physics, placement in its slot, a click event bound to the role id, and a looping pose
 * animation. OnReleaseScene stops coroutines, returns the main player via UnRegistModelPosition
 * and destroys the created players.
 */
using System.Security;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Model;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Network.LWStar;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.Scene;

/// <summary>
/// 名人堂场景
/// </summary>
public class LWStarHallScene : IScenceType
{
    #region Interface IScene
    /// <summary>
    /// Positions must be built first because CreatePlayer reads mPosDic.
    /// </summary>
    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        ConstructPos();
        MoveOutMainPlayer();
        #region Per player
        // A null or empty list creates no players and leaves mHallPlayerList untouched.
        if (LWStarData.FameRoleInfoList != null && LWStarData.FameRoleInfoList.Count > 0)
        {
            IEnumerator itor = CreateHallPlayers();
            while (itor.MoveNext()) { yield return null; }
        }
        #endregion
    }

    /// <summary>
    /// 切换场景调用
    /// </summary>
    public override void OnReleaseScene()
    {
        // Stops the coroutines started on this component before the player list is torn down.
        StopAllCoroutines();
        MoveInMainPlayer();
        if (mHallPlayerList != null)
        {
            PlayerBase player = null;
            for (int i = 0; i < mHallPlayerList.Count; i++)
            {
                player = mHallPlayerList[i];
                if (player != null)
                {
                    // Destroyed at once rather than over frames; the list is then dropped.
                    player.DestroyPlayerImmediate();
                }
            }
        }
        mHallPlayerList = null;
    }

    #endregion

    #region Private Method
    private IEnumerator CreateHallPlayers() 
    {
        IEnumerator itor = null;
        this.mHallPlayerList = new List<PlayerBase>();
        List<FameRoleInfo> fameRoleInfoList = LWStarData.FameRoleInfoList;
        if (fameRoleInfoList != null && fameRoleInfoList.Count > 0)
        {
            // Slot offset: if the first entry is IsFirst, slots start at 0, otherwise at 1.
            // Example: three entries whose first is not IsFirst use slots 1, 2 and 3. The index
            // advances even for null entries.
            int index = fameRoleInfoList[0].IsFirst ? 0 : 1;
            for (int i = 0; i < fameRoleInfoList.Count; i++)
            {
                itor = CreatePlayer(index, fameRoleInfoList[i]);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                index++;
            }
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// 新玩法
    /// </summary>
    /// <returns></returns>
    private IEnumerator CreatePlayer(int index, FameRoleInfo fameRoleInfo) 
    {
        if (fameRoleInfo != null) 
        {
            PlayerBase player = PlayerManager.CreateLogic(new BriefAttr()
            {
                m_nRoleID = fameRoleInfo.RoleID,
                m_strRoleName = fameRoleInfo.RoleName,
                m_bIsBoy = fameRoleInfo.Sex == (byte)Sex_Type.Male ? true : false,
                m_nSkinColor = fameRoleInfo.Skin,
                m_nTransformId = fameRoleInfo.TransformId,
            }, true, fameRoleInfo.ItemPacket, null);
            if (player != null)
            {
                // Listed before physics loads, so OnReleaseScene also destroys a player that is
                // only partly built.
                mHallPlayerList.Add(player);
                player.IgnoreSync = true;

                IEnumerator itor = player.CreatePhysics(true, PhysicsType.Player);
                while (itor.MoveNext()) { yield return null; }
                    
                // With no slot at this index the player keeps its spawn transform.
                Transform transPos = GetHallPlayerPos(index);
                if (transPos != null)
                {
                    player.cachedTransform.position = transPos.position;
                    player.cachedTransform.rotation = transPos.rotation;
                }

                // The collider at the same index gets an LWStarSceneEvent, added if absent,
                // initialised with the role id.
                LWStarSceneEvent clickEvent = GetClickEvent(index);
                if (clickEvent != null)
                {
                    clickEvent.Init(fameRoleInfo.RoleID);
                }

                player.CurrentStyle = PlayerStyleType.Interaction;
                if (player.RoleStyle != null)
                {
                    PlayerInteractionStyle style = player.RoleStyle as PlayerInteractionStyle;
                    if (style != null)
                    {
                        // Clip name comes from the sex and the slot; it is loaded with Loop wrap
                        // and then played alone.
                        string clipName = LWStarData.GetHallPlayerPosName(fameRoleInfo.Sex, index);

                        itor = style.LoadAnimation(clipName, clipName, WrapMode.Loop, false);
                        while (itor.MoveNext()) 
                        {
                            yield return null;
                        }

                        style.PlaySingleAnimation(clipName);
                    }
                }
            }
        }
        else 
        {
            yield return null;
        }
    }

    public void ShowPlayerTitle(bool isShow)
    {
        if (mHallPlayerList != null)
        {
            PlayerBase player = null;
            for (int i = 0; i < mHallPlayerList.Count; i++)
            {
                player = mHallPlayerList[i];
                if (player != null && player.RoleTitle != null)
                {
                    player.RoleTitle.EnableTitle(isShow);
                }
            }
        }
    }

    #region Pos
    /// <summary>
    /// 初始化所有需要的位置
    /// </summary>
    private void ConstructPos()
    {
        // Rebuilt on each entry, so Add never meets a key left from an earlier call.
        mPosDic = new Dictionary<EScenePositionType, Transform[]>();
        SceneBehaviourBase sceneBehaviour = CommonLogicData.CurrentSceneBehaviour;
        if (sceneBehaviour != null)
        {
            IStandPlayerPosition[] stands = sceneBehaviour.StandPlayerPosition;
            if (stands != null)
            {
                for (int i = 0; i < stands.Length; i++)
                {
                    if (stands[i] != null)
                    {
                        // Group index is cast to the enum: 0 is HallPlayer, 1 is Collider; any
                        // further groups are stored under unnamed values.
                        mPosDic.Add((EScenePositionType)((byte)i), stands[i].PlayerPosition);
                    }
                    else
                    {
                        Debug.LogError("DanceStarHallScene.ConstructPos().stand[i] can't be null");
                    }
                }
            }
            else
            {
                Debug.LogError("DanceStarHallScene.ConstructPos().stands can't be null");
            }
        }
        else
        {
            Debug.LogError("CommonLogicData.CurrentSceneBehaviour can't be null");
        }
    }

    /// <summary>
    /// 获取player位置
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private Transform GetHallPlayerPos(int index)
    {
        Transform[] transArr = null;
        // An absent key leaves transArr null, and an index out of range also gives null.
        mPosDic.TryGetValue(EScenePositionType.HallPlayer, out transArr);
        if (transArr != null && index >= 0 && index < transArr.Length)
        {
            return transArr[index];
        }
        return null;
    }

    /// <summary>
    /// 获取点击事件
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private LWStarSceneEvent GetClickEvent(int index)
    {
        LWStarSceneEvent clickEvent = null;
        Transform[] transArr = null;
        mPosDic.TryGetValue(EScenePositionType.Collider, out transArr);
        if (transArr != null && index >= 0 && index < transArr.Length && transArr[index] != null)
        {
            clickEvent = transArr[index].GetComponent<LWStarSceneEvent>();
            if (clickEvent == null)
            {
                clickEvent = transArr[index].gameObject.AddComponent<LWStarSceneEvent>();
            }
        }
        return clickEvent;
    }
    #endregion

    #region Main Player
    /// <summary>
    /// 移动走主角
    /// </summary>
    private void MoveOutMainPlayer()
    {
        // The value is kept in mRegistPos so MoveInMainPlayer hands the same position back to
        // UnRegistModelPosition.
        mRegistPos = ObjectPositionData.RegistModelPosition();
        PlayerBase mainPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            mainPlayer.transform.position = mRegistPos;
        }
    }

    /// <summary>
    /// 移动进主角
    /// </summary>
    private void MoveInMainPlayer()
    {
        PlayerBase mainPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            // The main player is placed wherever UnRegistModelPosition returns.
            mainPlayer.transform.position = ObjectPositionData.UnRegistModelPosition(mRegistPos);
        }
    }

    #endregion
    #endregion
    #region Id and FSM

    /// <summary>
    /// Values match the stand group indices used by ConstructPos.
    /// </summary>
    private enum EScenePositionType : byte
    {
        HallPlayer = 0,
        Collider = 1,
    }
    #endregion

    #region attribute
    private Vector3 mRegistPos = Vector3.zero;
    private Dictionary<EScenePositionType, Transform[]> mPosDic;
    /// <summary>
    /// Created by CreateHallPlayers and set to null in OnReleaseScene.
    /// </summary>
    private List<PlayerBase> mHallPlayerList;

    #endregion
}
