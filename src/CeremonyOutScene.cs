/*
 * Places players in the outdoor ceremony scene. Awake reads the current CSceneBehaviour, points
 * the camera's spring control at the main player, and keeps the stand points of the first stand
 * group. PlayerEnterScene positions every listed show player. The main player goes to the first
 * stand point. Every other player goes to their RoleAttr position, raised slightly, and turned by
 * their stored orientation. NewPlayerEnter and OldPlayerEnter handle single arrivals, from the
 * stand point or from stored show info, and both set the CeremonyOut style.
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
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;

public class CeremonyOutScene : ICeremonyOutScene
{
	#region private value

	CSceneCamera m_SceneCamera = null;
	/// <summary>
	/// Stand points of group 0; entry 0 is where the main player and new arrivals are put.
	/// </summary>
	Transform[] m_TransPlayerPos = null;

	#endregion

	void Awake()
	{
		if (CSceneBehaviour.Current != null)
		{
			m_SceneCamera = CSceneBehaviour.Current.CameraControl as CSceneCamera;
			PlayerBase pMainPlayer = CommonLogicData.MainPlayer;
			if (m_SceneCamera != null && pMainPlayer != null)
			{ 
				// Makes the camera's spring control follow the main player's transform.
				m_SceneCamera.SpringControl.PlayerTran = pMainPlayer.cachedTransform;
			}
			m_TransPlayerPos = CSceneBehaviour.Current.StandPlayerPosition[0].PlayerPosition;
		}
	}
	
	public override void PlayerEnterScene(bool bNewStyle, bool bRefresh)
	{
		List<PlayerBase> tempPlayerList = DanceGroupCeremonyData.m_ListShowPlayers;
		for (int i = 0; i < tempPlayerList.Count; i++) 
		{
			PlayerBase tempPlayer = tempPlayerList[i];
			if(tempPlayer != null)
			{
				Vector3 tempPos = Vector3.zero;
				float tempForward=0;
				if (CommonLogicData.IsMainPlayer(tempPlayer.RoleAttr.RoleID)) 
				{
					// On a refresh the main player is skipped entirely, keeping its current
					// position, rotation and style.
					if(bRefresh)
					{
						continue;
					}
					tempPlayer.cachedTransform.position = m_TransPlayerPos[0].position;
					tempPlayer.cachedTransform.rotation = m_TransPlayerPos[0].rotation;
				}
				else
				{
					tempPos = tempPlayer.RoleAttr.RolePosition;
					// Lifts the stored height by 0.01, for example y 0 becomes 0.01.
					tempPos.y += 0.01f;
					tempForward = tempPlayer.RoleAttr.RoleOrient;
					tempPlayer.cachedTransform.position = tempPos;
					// Only yaw is applied: an orient of 90 turns the player's forward from +z to
					// +x.
					tempPlayer.cachedTransform.rotation = Quaternion.Euler(Vector3.up * tempForward);
				}
				// Positions are set either way; the style changes only when bNewStyle is true.
				if(bNewStyle)tempPlayer.CurrentStyle = PlayerStyleType.CeremonyOut;
			}
		}
	}

	/// <summary>
	/// 新玩家进入场景
	/// </summary>
	/// <param name="player"></param>
	public override void NewPlayerEnter(PlayerBase player)
	{
		if(player != null)
		{
			player.cachedTransform.position = m_TransPlayerPos[0].position;
			player.cachedTransform.rotation = m_TransPlayerPos[0].rotation;
			player.CurrentStyle = PlayerStyleType.CeremonyOut;
		}
	}

	public override void OldPlayerEnter(PlayerBase player, CeremonyPlayerShowInfo playerInfo)
	{
		if(player != null && playerInfo != null)
		{
			// Uses the coordinates and orientation saved in the show info instead of RoleAttr.
			player.cachedTransform.position = new Vector3(playerInfo.m_fPosX, playerInfo.m_fPosY, playerInfo.m_fPosZ);
			player.cachedTransform.rotation = Quaternion.Euler(Vector3.up * playerInfo.m_fOrient);
			player.CurrentStyle = PlayerStyleType.CeremonyOut;
		}
	}

    public override System.Collections.IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        // Places everyone synchronously with bRefresh false, then yields a single frame.
        PlayerEnterScene(bNewStyle,false);
        yield return null;
    }
}
