/*
 * Moves a transport device between docks through its PlayMaker FSM. Init caches the event item's
 * FSM, buttons and related item indices. Each boat event writes the target dock and elapsed
 * duration into FSM variables and then fires StartTransport. Progress comes back through
 * OnTransportState: it disables the buttons on "start" and re-enables them on "end", and it
 * switches the on-device UI when the local player is aboard.
 */
using UnityEngine;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Common;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using static PrideLor.Client.Data.StaticData;

public class SceneEvent_Transport : MonoBehaviour, ISceneEventHandle, ISceneEventInit, ISceneTransport
{
	#region Variables

	private const string FSM_INT_TARGET_DOCK = "targetDock";
	private const string FSM_FLOAT_DURATION = "duration";

	private const string FSM_EVENT_START_TRANSPORT = "StartTransport";

	private const string STATE_START = "start";
	private const string STATE_END = "end";

	private byte m_TempDock = 0;
	private byte m_CurDock = 0;
	private PlayMakerFSM m_TransportFsm;
	private UIButtonMessage[] m_TransportBtn;
	private Animation m_TransportAni;
	private List<int> m_RelatedItemIndex = new List<int>();

	#endregion

	#region ISceneEventInit

	public void Init(AmusementEvent eventType)
	{
		if (CSceneBehaviour.Current != null)
		{
			ISceneEventItem item = CSceneBehaviour.Current.GetSceneEventItemByID((byte)eventType);
			if (item != null)
			{
				m_TransportAni = item.Go.GetComponent<Animation>();
				if (m_TransportAni != null)
				{
					m_TransportAni.Stop();
				}
				m_TransportFsm = item.Go.GetComponent<PlayMakerFSM>();
				m_TransportBtn = item.Go.GetComponentsInChildren<UIButtonMessage>();
				SceneItem[] items = item.Go.GetComponentsInChildren<SceneItem>();
				foreach (SceneItem i in items)
				{
					m_RelatedItemIndex.Add(i.ItemIndex);
				}
			}
		}
	}

	#endregion

	#region ISceneEventHandle

	public void OnHandleEvent(AmusementEventParam param)
	{
		// Only boat parameters are accepted; any other parameter type is ignored.
		AmusementEventParam_UnderseaBoat pa = param as AmusementEventParam_UnderseaBoat;
		if (pa != null )
		{
			StartTransport(pa.m_DesDock, pa.m_Duration);
		}
	}

	#endregion

	#region ISceneTransport

	public Transform GetCurrentDockTran()
	{
		Transform playerTran = null;
		// Dock 0 maps to stand position 1 and dock 1 to position 2.
		int playerPos = m_CurDock + 1;
		if (CSceneBehaviour.Current != null)
		{
			playerTran = CSceneBehaviour.Current.StandPlayerPosition[0].PlayerPosition[playerPos];
		}
		return playerTran;
	}

	#endregion

	#region FSM

	protected virtual void OnTransportState(string state)
	{
		if (!string.IsNullOrEmpty(state))
		{
			// Lowercasing first lets "Start" or "END" match as well.
			state = state.ToLower();
			if (state == STATE_START)
			{
				SetButtonEnable(false);
				if (IsSelfOnDevice())
				{
					AmusementMgr.ChangeOnDeviceUI(false);
				}
			}
			else if (state == STATE_END)
			{
				SetButtonEnable(true);
				if (IsSelfOnDevice())
				{
					AmusementMgr.ChangeOnDeviceUI(true);
				}
			}
		}
	}

	#endregion

	#region Private

	private bool IsSelfOnDevice()
	{
		return m_RelatedItemIndex != null ?
				m_RelatedItemIndex.Contains(AmusementData.m_MeItemIndex) : false;
	}

	private void StartTransport(byte tragetDock, float duration)
	{
		// The dock is recorded before the FSM check, so GetCurrentDockTran returns the destination
		// for the whole trip.
		m_CurDock = tragetDock;
		if (m_TransportFsm == null)
		{
			return;
		}

		FsmInt targetDock = m_TransportFsm.FsmVariables.FindFsmInt(FSM_INT_TARGET_DOCK);
		// A variable the FSM does not define is skipped, and the FSM keeps its own value.
		if(targetDock != null)
		{
			targetDock.Value = tragetDock;
		}
		FsmFloat f_duration = m_TransportFsm.FsmVariables.FindFsmFloat(FSM_FLOAT_DURATION);
		if (f_duration != null)
		{
			f_duration.Value = duration;
		}
		m_TransportFsm.SendEvent(FSM_EVENT_START_TRANSPORT);
	}

	private  void SetButtonEnable(bool enabled)
	{
		if (m_TransportBtn != null && m_TransportBtn.Length > 0)
		{
			UIButtonMessage btn = null;
			for (int i = 0, max = m_TransportBtn.Length; i < max; i++)
			{
				btn = m_TransportBtn[i];
				if (btn == null)
				{
					continue;
				}
				// Null entries are skipped; only each component's enabled flag changes.
				btn.enabled = enabled;
			}
		}
	}
	#endregion
}
