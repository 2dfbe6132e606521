// Stand-in for PlayMaker's PlayMakerFSM component: runs its Fsm on the engine's frames (started on
// Start, its actions updated on Update and LateUpdate) and passes the events sent to it on to the
// Fsm.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    private Fsm m_Fsm;

    public Fsm Fsm
    {
        get
        {
            if (m_Fsm == null)
            {
                m_Fsm = new Fsm { GameObject = gameObject };
            }
            return m_Fsm;
        }
    }

    public string FsmName
    {
        get { return Fsm.Name; }
    }

    public FsmVariables FsmVariables
    {
        get { return Fsm.Variables; }
    }

    public void SendEvent(string eventName)
    {
        Fsm.Event(eventName);
    }

    private void Start()
    {
        Fsm.Start();
    }

    private void Update()
    {
        Fsm.Update();
    }

    private void LateUpdate()
    {
        Fsm.LateUpdate();
    }
}
