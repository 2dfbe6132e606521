/// <summary>
/// A tutorial operation on a single element: done when that element is.
/// </summary>
public class GuideSingleOp : GuideOperator
{
    public GuideElement OpElement
    {
        get { return m_Elements.Count > 0 ? m_Elements[0] : null; }
        set
        {
            m_Elements.Clear();
            m_Elements.Add(value);
        }
    }

    protected override bool IsComplete()
    {
        return OpElement != null && OpElement.IsComplete;
    }
}
