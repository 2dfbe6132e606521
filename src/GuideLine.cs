/*
 * Tutorial line element linking grouped balls, driven by a PlayMaker FSM. Enable starts the FSM,
 * Reset restarts it, Accomplish plays the particles and sends OnAccomplish, and End reports the
 * round outcome.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using PrideLor.Client.Common;

public class GuideLine : GuideElement
{
    [SerializeField]
    private PlayMakerFSM m_FSM;
    [SerializeField]
    private GameObject EndPoint;      // 结尾点
    [SerializeField]
    private ParticleSystem m_ps;

    // 类型
    public override GuideElement.ElemType Type
    {
        get
        {
            return GuideElement.ElemType.Line;
        }
    }

    public Transform EndPosition
    {
        get
        {
            return this.EndPoint.transform;
        }
    }

    // 可用
    public override void Enable()
    {
        this.m_FSM.Fsm.Start();
    }

    // 结束操作
    public override void End(BeatResultRank rank)
    {
        // Any rank but Miss is reported as success; the FSM and particles are stopped before base
        // End detaches and hides the line.
        if (rank == BeatResultRank.Miss)
        {
            this.m_FSM.SendEvent("EndRoundFailed");
        }
        else
        {
            this.m_FSM.SendEvent("EndRoundSucceed");
        }

        this.m_FSM.Fsm.Stop();
        if (null != m_ps)
        {
            m_ps.Stop();
            m_ps.Clear();
        }
        base.End(rank);
    }

    // 被完成的时候
    public void Accomplish()
    {
        if (null != m_ps)
        {
            m_ps.Play();
        }
        this.m_FSM.SendEvent("OnAccomplish");
    }

    public override void Reset()
    {
        // Stopping and then starting runs the FSM again from its start.
        this.m_FSM.Fsm.Stop();
        this.m_FSM.Fsm.Start();
    }


}
