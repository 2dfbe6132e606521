/*
 * When it wakes, gives every PlayMakerNetWorkInstance it finds a fresh FSM info with an ID based
 * on array position and the instance's main event name. On each server broadcast it sends the
 * broadcast's event to every instance whose FSM ID matches.
 */
using System;
using PrideLor.Client.Network;
using PrideLor.Client.Network.PlayMakerExtend;

public class PlayMakerNetWorkManger : NetMonoBehaviour
{
    //保存场景里所有的网络同步的FSM
    private PlayMakerNetWorkInstance[] m_PM_FSMs = null;

    public SenceLocationType LocationType = SenceLocationType.eSenceLocationType_AmuseRoom;

    private void Awake()
    {
        m_PM_FSMs = (PlayMakerNetWorkInstance[])UnityEngine.Object.FindObjectsOfType(typeof(PlayMakerNetWorkInstance));
        var loopTo = m_PM_FSMs.Length - 1;
        for (var i = 0; i <= loopTo; i++)
        {
            // The info is replaced just before the check, so the ID is always zero here and
            // instance i is numbered i + 1. Instances created after Awake are never added to the
            // array.
            m_PM_FSMs[i].m_PlayMakerData = new PlayMakerFSMInfo(0, string.Empty);
            if (m_PM_FSMs[i].m_PlayMakerData.m_FSM_ID == 0)
            {
                m_PM_FSMs[i].m_PlayMakerData.m_FSM_ID = i + 1;
                m_PM_FSMs[i].m_PlayMakerData.m_Fsm_EventName = m_PM_FSMs[i].m_MainEvent;
                m_PM_FSMs[i].LocationType = this.LocationType;
            }
        }
    }

    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PlayMakerBroadcast, OnSeverBroadcast);
    }

    public void OnSeverBroadcast(GameMsgBase msg)
    {
        var cBroadcast = msg as GameMsg_S2C_PlayMakerBroadcast;
        foreach (var FSMData in m_PM_FSMs)
        {
            if (FSMData.m_PlayMakerData.m_FSM_ID == cBroadcast.m_FSM_ID)
            {
                FSMData.FsmData.SendEvent(cBroadcast.m_FSM_EventName);
            }
        }
    }
}
