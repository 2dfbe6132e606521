/// <summary>
/// A tutorial operation over balls joined by lines: done when every ball is; then its lines are
/// shown accomplished.
/// </summary>
public class GuideMultiOp : GuideOperator
{
    public void AddElement(GuideElement element)
    {
        m_Elements.Add(element);
    }

    protected override bool IsComplete()
    {
        for (int i = 0; i < m_Elements.Count; ++i)
        {
            if (m_Elements[i].Type == GuideElement.ElemType.Ball && !m_Elements[i].IsComplete)
            {
                return false;
            }
        }
        return true;
    }

    protected override void OnComplete()
    {
        for (int i = 0; i < m_Elements.Count; ++i)
        {
            GuideLine line = m_Elements[i] as GuideLine;
            if (line != null)
            {
                line.Accomplish();
            }
        }
    }
}
