/*
 * Sets up the indoor ceremony scene. Awake takes the CeremonySceneBehaviour on the same object,
 * and from it the camera and the UI root. IEPlayerEnterScene is a coroutine with four steps: it
 * moves the applicant and then each sorted rookie from DanceGroupCeremonyData onto their scene
 * anchors and drops their guest entries, clears the outside-player container, hides the main
 * player, and finally starts the ceremony with the rookie indices. OnDestroy shows the main player
 * again, undoing the hide done on entry.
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

public class CeremonyInScene : ICeremonyInScene
{
	#region private value

	/// <summary>
	/// Stays null when the scene behaviour is missing; GetTransScreenPos then returns Vector3.zero
	/// instead of projecting.
	/// </summary>
	CSceneCamera m_SceneCamera = null;
	private CeremonySceneBehaviour m_SceneBehaviour = null;

	#endregion

	void Awake()
	{
        m_SceneBehaviour = transform.GetComponent<CeremonySceneBehaviour>();
		// Without the behaviour there is no camera or anchor source, so the error is logged and
		// both fields stay null.
		if (m_SceneBehaviour != null)
		{
			m_SceneCamera = m_SceneBehaviour.CameraControl;
			GlobalFunc.SetFont(m_SceneBehaviour.UIRoot);
		}
		else
		{
			Debug.LogError("Start Ceremony Failed. CeremonySceneBehaviour is Missing!");
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		// Undoes the IsToShow = false set at the end of IEPlayerEnterScene; a player whose
		// RoleAttr is not loaded is left alone.
		if(mainPlayer!= null && mainPlayer.RoleAttr != null)
		{
			mainPlayer.IsToShow = true;
		}
		m_SceneBehaviour = null;
	}

    public override void HideCeremonyUI()
    {
        if(m_SceneBehaviour != null)
        {
            m_SceneBehaviour.StopCeremony();
        }
    }

	public override Vector3 GetTransScreenPos(Vector3 pos)
	{
		Vector3 vNewPos = Vector3.zero;
		if (m_SceneCamera != null)
		{
			// Gives screen pixel coordinates, with z as the distance from the camera, for the
			// given world point.
			vNewPos = m_SceneCamera.TargetCamera.WorldToScreenPoint(pos);
		}
		return vNewPos;
	}

    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
		// Each nested enumerator is driven by hand with MoveNext and yields one frame per step, so
		// every step finishes before the next one begins.
		IEnumerator itor = null;
		CeremonyPlayerShowInfo tempApplicantInfo = DanceGroupCeremonyData.m_ApplicantInfo;
		if (tempApplicantInfo != null)
		{
			PlayerBase tempPlayer = (PlayerBase)tempApplicantInfo.m_Player;
			if (tempPlayer)
			{
                Transform tempTrans = m_SceneBehaviour.TransApplicant;
				if (tempTrans)
				{
					tempTrans.gameObject.SetActive(true);
					// The anchor is activated first; ReplacePlayer then runs to completion before
					// DestroyGuest runs for the same show info.
					itor = DanceGroupCeremonyData.ReplacePlayer(tempPlayer, tempTrans.gameObject, PhysicsType.Player);
					while(itor.MoveNext())
					{
						yield return null;
					}
					itor = DanceGroupCeremonyData.DestroyGuest(tempApplicantInfo);
					while (itor.MoveNext()) 
                    {
                        yield return null;
                    }
				}
			}            
		}

		List<int> tempRookieIndexList = new List<int>();

		// Sorting here fixes both the placement order and the order of indices later passed to
		// StartCeremony.
		DanceGroupCeremonyData.SortRookieList();
		for (int i = 0; i < DanceGroupCeremonyData.m_ListRookieInfos.Count; i++) 
		{
			CeremonyPlayerShowInfo tempInfo = DanceGroupCeremonyData.m_ListRookieInfos[i];
			if (tempInfo != null) 
			{
				// The index is recorded for every non-null entry, even one whose player or anchor
				// is missing.
				tempRookieIndexList.Add(tempInfo.m_nRookieIndex);
				PlayerBase tempPlayer = (PlayerBase)tempInfo.m_Player;
				if (tempPlayer)
				{
                    // Anchor looked up by rookie index; with no anchor the rookie is skipped, but
                    // its index stays in the list.
                    Transform tempTrans = m_SceneBehaviour.GetRookieTransByIndex(tempInfo.m_nRookieIndex);
					if (tempTrans)
					{
						tempTrans.gameObject.SetActive(true);
						itor = DanceGroupCeremonyData.ReplacePlayer(tempPlayer, tempTrans.gameObject, PhysicsType.Player);
						while (itor.MoveNext()) 
                        {
                            yield return null;
                        }
						itor = DanceGroupCeremonyData.DestroyGuest(tempInfo);  //选秀出来的人  其他界面还会用到
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
					}
				}
			}
		}
		// Runs only after the applicant and all rookies have been handled.
		itor = DanceGroupCeremonyData.DestroyCeremonyOutPlayer();	//现在作为临时容器
		while (itor.MoveNext()) 
        {
            yield return null;
        }

		PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
		if (gtMainPlayer != null && gtMainPlayer.RoleAttr != null)
		{
			// Moves the main player from the Player layer to Player_UI and hides it; OnDestroy
			// restores visibility.
			gtMainPlayer.ChangeCurrentLayer(GameLayer.Player, GameLayer.Player_UI);
			gtMainPlayer.IsToShow = false;
		}
		// Reached only after every coroutine above has finished.
		m_SceneBehaviour.StartCeremony(tempRookieIndexList);
    }

	void ShowRookie(int index)
	{
		// DONT_REQUIRE_LISTENER lets these broadcasts go out even when nothing is subscribed.
		Messenger<int>.Broadcast("Ceremony_ShowPraisePlayer", index,MessengerMode.DONT_REQUIRE_LISTENER);
	}

	void HideRookie()
	{
		Messenger.Broadcast("Ceremony_HidePraisePlayer",MessengerMode.DONT_REQUIRE_LISTENER);
	}

	void ShowPraiseBtn()
	{
        if (m_SceneBehaviour != null) 
        {
            // Player titles are shown before the praise-button message is sent.
            m_SceneBehaviour.ShowPlayerTitle();
        }
		Messenger.Broadcast("Ceremony_ShowPraiseButton", MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
