/*
 * Runs the undersea boat that shuttles between dock 0 and dock 1. Awake caches the boat item's
 * Animation, FSM, buttons and related item indices. An event picks the clip and the FSM event for
 * the destination, disables the buttons and seeks the clip to the elapsed time. Update polls the
 * clip. Once it stops, Update re-enables the buttons, restores the UI and fog flag for a local
 * rider, and only then commits the pending dock. While the boat moves, Update also tracks the
 * local player boarding or leaving.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Network.Amusement;
using static PrideLor.Client.Data.StaticData;

public class SceneEvent_UnderseaBoat : MonoBehaviour, ISceneEventHandle, ISceneTransport
{
	#region Variables

	private Animation m_UnderseaBoatAni;
	private PlayMakerFSM m_UnderseaBoatFsm;
	private UIButtonMessage[] m_UnderseaBoatBtn;
	private bool m_IsRunning = false;
	private bool m_IsOnDevice = false;
	private byte m_TempDock = 0;
	private byte m_CurDock = 0;
	private List<int> m_RelatedItemIndex = new List<int>();

	#endregion

	#region Water

	public void SetOcean(Vector3 playerPos)
	{
		float pos_height = playerPos.y;
		if (m_UnderseaBoatFsm != null)
		{
			// Heights above -100 send "SetUp". Exactly -100 or lower, such as -150, sends
			// "SetDown".
			if (pos_height > -100f)
			{
				m_UnderseaBoatFsm.SendEvent("SetUp");
			}
			else
			{
				m_UnderseaBoatFsm.SendEvent("SetDown");
			}
		}
	}
	#endregion

	#region Event

	public void OnHandleEvent(AmusementEventParam param)
	{
		OnUnderseaBoat(param as AmusementEventParam_UnderseaBoat);
	}

	public void OnUnderseaBoat(AmusementEventParam_UnderseaBoat param)
	{
		if (m_UnderseaBoatAni != null && m_UnderseaBoatFsm != null)
		{
			// The destination waits in m_TempDock until Update sees the clip finish, so the
			// current dock stays the departure dock mid-trip.
			m_TempDock = param.m_DesDock;
			StartAnimation(param.m_DesDock, param.m_Duration);
		}
	}

	#endregion

	#region Interface ISceneTransport

	public Transform GetCurrentDockTran()
	{
		Transform playerTran = null;
		// Dock 0 maps to stand position 1 and dock 1 to position 2, using the departure dock while
		// a trip runs.
		int playerPos = m_CurDock + 1;
		if (CSceneBehaviour.Current != null)
		{
			playerTran = CSceneBehaviour.Current.StandPlayerPosition[0].PlayerPosition[playerPos];
		}
		return playerTran;
	}

	#endregion

	#region Underseaboat

	private void Awake()
	{
		if (CSceneBehaviour.Current != null)
		{
			ISceneEventItem item = CSceneBehaviour.Current.GetSceneEventItemByID((byte)AmusementEvent.UnderseaBoat);
			if (item != null)
			{
				m_UnderseaBoatAni = item.Go.GetComponent<Animation>();
				if (m_UnderseaBoatAni != null)
				{
					m_UnderseaBoatAni.Stop();
				}
				m_UnderseaBoatFsm = item.Go.GetComponent<PlayMakerFSM>();
				m_UnderseaBoatBtn = item.Go.GetComponentsInChildren<UIButtonMessage>();

				//记录关联的设备
				SceneItem[] items = item.Go.GetComponentsInChildren<SceneItem>();
				foreach (SceneItem i in items)
				{
					m_RelatedItemIndex.Add(i.ItemIndex);
				}
			}
		}
	}

	private void Update()
	{
		if (m_IsRunning)
		{
			// With a duration of 0 no clip is started, so unless another clip is playing, this
			// finishes the trip on the next frame.
			if (!m_UnderseaBoatAni.isPlaying)
			{
				if (IsSelfOnDevice())
				{
					m_IsOnDevice = false;
					AmusementMgr.ChangeOnDeviceUI(true);
					if (m_UnderseaBoatFsm != null)
					{
						FsmBool f_needChangeFog = m_UnderseaBoatFsm.FsmVariables.GetFsmBool("needchangefog");
						f_needChangeFog.Value = false;
					}
				}
				foreach (UIButtonMessage btn in m_UnderseaBoatBtn)
				{
					btn.enabled = true;
				}
				m_CurDock = m_TempDock;
				m_IsRunning = false;
			}
			else
			{
				// These two checks follow the local player boarding or leaving mid-trip;
				// m_IsOnDevice keeps each UI switch to once per change.
				if (!m_IsOnDevice && IsSelfOnDevice())
				{
					m_IsOnDevice = true;
					AmusementMgr.ChangeOnDeviceUI(false);
					if (m_UnderseaBoatFsm != null)
					{
						FsmBool f_needChangeFog = m_UnderseaBoatFsm.FsmVariables.GetFsmBool("needchangefog");
						f_needChangeFog.Value = true;
					}
				}
				if (m_IsOnDevice && !IsSelfOnDevice())
				{
					m_IsOnDevice = false;
					AmusementMgr.ChangeOnDeviceUI(true);
					if (m_UnderseaBoatFsm != null)
					{
						FsmBool f_needChangeFog = m_UnderseaBoatFsm.FsmVariables.GetFsmBool("needchangefog");
						f_needChangeFog.Value = false;
					}
					//在下潜或浮起过程中离开,设置一下, 否则UI先于动画完成,而且渐变效果会消失
					if (m_UnderseaBoatFsm != null)
					{
						// m_CurDock is still the departure dock here, and it selects which event
						// is sent.
						if (m_CurDock == 0)
						{
							m_UnderseaBoatFsm.SendEvent("leftocean");
						}
						else if (m_CurDock == 1)
						{
							m_UnderseaBoatFsm.SendEvent("o2000");
						}
					}
				}
			}
		}
	}

	private bool IsSelfOnDevice()
	{
		bool isRelated = false;
		foreach (int index in m_RelatedItemIndex)
		{
			if (index == AmusementData.m_MeItemIndex)
			{
				isRelated = true;
				break;
			}
		}
		return isRelated;
	}

	private void StartAnimation(byte desDock, float duration)
	{
		string animationClip = string.Empty;
		string eventName = string.Empty;
		// Dock 0 is reached by "b_to_a" with event "b", and dock 1 by "a_to_b" with event "a". Any
		// other dock leaves both empty, and the event is ignored.
		if (desDock == 0)
		{
			animationClip = "b_to_a";
			eventName = "b";
		}
		else if (desDock == 1)
		{
			animationClip = "a_to_b";
			eventName = "a";
		}
		if ((!string.IsNullOrEmpty(eventName)) && (!string.IsNullOrEmpty(animationClip)) && (m_UnderseaBoatAni.GetClip(animationClip) != null))
		{
			if (IsSelfOnDevice())
			{
				m_IsOnDevice = true;
				AmusementMgr.ChangeOnDeviceUI(false);
				FsmBool f_needChangeFog = m_UnderseaBoatFsm.FsmVariables.GetFsmBool("needchangefog");
				f_needChangeFog.Value = true;
			}

			foreach (UIButtonMessage btn in m_UnderseaBoatBtn)
			{
				btn.enabled = false;
			}
			m_UnderseaBoatFsm.SendEvent(eventName);
			if (duration > 0f)
			{
				// For a 20s clip, a duration of 25 is clamped to 20, so the clip starts at its end
				// and stops at once.
				if (duration >= m_UnderseaBoatAni[animationClip].length)
				{
					duration = m_UnderseaBoatAni[animationClip].length;
				}
				m_UnderseaBoatAni.Rewind(animationClip);
				m_UnderseaBoatAni[animationClip].time = duration;
				m_UnderseaBoatAni[animationClip].wrapMode = WrapMode.Once;
				m_UnderseaBoatAni[animationClip].layer = 3;
				m_UnderseaBoatAni[animationClip].weight = 1f;
				m_UnderseaBoatAni.Play(animationClip);
			}
			m_IsRunning = true;
		}
	}
	#endregion
}
