/*
 * Tutorial ball element whose state lives in a PlayMaker FSM. ClickCount, BInGroup and IsComplete
 * write or read the FSM variables nNeedClickCount, InGroup and IsComplete, and lifecycle calls
 * become FSM events. Presses, drags and per-frame updates are forwarded to the operator held in
 * ElementOp.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using PrideLor.Client.Common;

public class GuideBall : GuideElement
{
    [SerializeField]
    private ParticleSystem m_ps;
    [SerializeField]
    private UISprite m_Handle;

    [SerializeField]
    private PlayMakerFSM m_FSM;

    // 点击按钮
    public UISprite Handle
    {
        get
        {
            return this.m_Handle;
        }

    }
   

    // 类型
    public override GuideElement.ElemType Type
    {
        get
        {
            return GuideElement.ElemType.Ball;
        }
    }

    // 点击次数
    public int ClickCount
    {
        set
        {
            if (null != this.m_FSM)
            {
                // Does nothing when the FSM or the variable is missing.
                FsmInt fsmInt = this.m_FSM.Fsm.GetFsmInt("nNeedClickCount");
                if (null != fsmInt)
                {
                    fsmInt.Value = value;
                }
            }
        }
    }

    // 是否完成了操作
    public override bool IsComplete
    {
        get
        {
            // Reports false when there is no FSM or no such variable.
            if (null != this.m_FSM)
            {
                FsmBool fsmBool = this.m_FSM.Fsm.GetFsmBool("IsComplete");
                if (null != fsmBool)
                {
                    return fsmBool.Value;
                }
            }

            return false;
        }
    }

    public bool BInGroup
    {

        set
        {
            if (null != this.m_FSM)
            {
                FsmBool fsmBool = this.m_FSM.Fsm.GetFsmBool("InGroup");
                if (null != fsmBool)
                {
                    fsmBool.Value = value;
                }
            }
        }
    }

    private void OnPress(bool bPress)
    {
        // Only a press-down sends the FSM event and plays the particles, but both press and
        // release are passed on to the operator.
        if (null != m_FSM && bPress)
        {
            this.m_FSM.SendEvent("OnPress");
        }

        if (null != m_ps && bPress)
        {
            m_ps.Play();
        }


        this.ElementOp.OnElementPress(this, bPress);
    }

    private void OnDrag()
    {
        this.ElementOp.OnElementDrag();
    }

    public override void Enable()
    {
        this.m_FSM.SendEvent("OnEnable");
    }

    public override void Reset()
    {
        this.m_FSM.SendEvent("OnReset");
    }

    // 开始操作
    public override void Begin()
    {
        base.Begin();
        // The base call activates the object before the FSM is started.
        this.m_FSM.Fsm.Start();
    }

    // 结束操作
    public override void End(BeatResultRank rank)
    {
        // Any rank other than Miss is reported to the FSM as success.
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
        // Particles are stopped and cleared before base End drops ElementOp and deactivates the
        // object.
        base.End(rank);
    }

    void Update()
    {
        // Unity stops calling Update once End has deactivated the object, so this runs only while
        // the element belongs to an operator.
        this.ElementOp.OnUpdate();
    }


}
