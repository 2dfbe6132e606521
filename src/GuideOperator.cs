using System.Collections.Generic;
using PrideLor.Client.Common;

/// <summary>
/// One operation of a drum tutorial round, over its elements (balls and lines): Prepare shows
/// them, Enable lets the player act on them, and when they are all done the operator tells the
/// animation its step is over; Finish ends them with the round's rank.
/// </summary>
public abstract class GuideOperator
{
    public GuideAnimation Ani;
    public GuideSound Sound;
    public bool HasGuide;
    public int OpStep;

    protected List<GuideElement> m_Elements = new List<GuideElement>();
    private bool m_Done;

    public void Prepare()
    {
        m_Done = false;
        for (int i = 0; i < m_Elements.Count; ++i)
        {
            m_Elements[i].ElementOp = this;
            m_Elements[i].ElementIndex = i;
            m_Elements[i].Begin();
        }
    }

    public virtual void Enable()
    {
        for (int i = 0; i < m_Elements.Count; ++i)
        {
            m_Elements[i].Enable();
        }
    }

    public void Finish(BeatResultRank rank)
    {
        for (int i = 0; i < m_Elements.Count; ++i)
        {
            m_Elements[i].End(rank);
        }
        m_Elements.Clear();
    }

    public virtual void OnElementPress(GuideElement element, bool bPress)
    {
    }

    public virtual void OnElementDrag()
    {
    }

    public void OnUpdate()
    {
        if (!m_Done && IsComplete())
        {
            m_Done = true;
            OnComplete();
            Ani.OpStepOver(OpStep);
        }
    }

    protected abstract bool IsComplete();

    protected virtual void OnComplete()
    {
    }
}
