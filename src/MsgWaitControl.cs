using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network;
using UnityEngine;

/// <summary>
/// The wait UI that MsgWaitMgr starts and stops: after a request it waits until one of the awaited
/// reply types arrives or the wait is stopped; when no reply has come in WAIT_TIME seconds it gives
/// up and calls the timeout callback it was given. A new wait replaces the one running. It sits on
/// the object that carries MainLogic, so it lives across scenes, and it takes each reply before
/// the handlers that were registered after it, so a handler may start the next wait.
/// </summary>
public class MsgWaitControl : NetMonoBehaviour
{
    private const float WAIT_TIME = 15f;

    private bool m_bWaiting = false;
    private float m_fWaitTime = 0f;
    private Callback m_TimeOutCB = null;

    void Awake()
    {
        Messenger<GameMsgType[], Callback>.AddListener("MSGWAIT_START", StartWaiting);
        Messenger.AddListener("MSGWAIT_STOP", StopWaiting);
    }

    protected override void OnDestroy()
    {
        Messenger<GameMsgType[], Callback>.RemoveListener("MSGWAIT_START", StartWaiting);
        Messenger.RemoveListener("MSGWAIT_STOP", StopWaiting);
        base.OnDestroy();
    }

    void StartWaiting(GameMsgType[] arMsgWaiting, Callback timeOutCB)
    {
        NetObserver.ClearNetMsgProcessor();
        if (arMsgWaiting != null)
        {
            foreach (GameMsgType type in arMsgWaiting)
            {
                NetObserver.AddNetMsgProcessor(type, OnMsgArrived);
            }
        }
        m_bWaiting = true;
        m_fWaitTime = 0f;
        m_TimeOutCB = timeOutCB;
    }

    void StopWaiting()
    {
        NetObserver.ClearNetMsgProcessor();
        m_bWaiting = false;
        m_TimeOutCB = null;
    }

    void OnMsgArrived(GameMsgBase msg)
    {
        StopWaiting();
    }

    void Update()
    {
        if (m_bWaiting)
        {
            m_fWaitTime += Time.deltaTime;
            if (m_fWaitTime >= WAIT_TIME)
            {
                // The wait ends before the callback runs, so the callback may start another.
                Callback timeOutCB = m_TimeOutCB;
                StopWaiting();
                if (timeOutCB != null)
                {
                    timeOutCB();
                }
            }
        }
    }
}
