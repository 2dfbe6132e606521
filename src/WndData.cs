/*
 * Holds one untyped extra payload for a window, set only at construction.
 */
using PrideLor.Client.Common;

public class WndData
{
    private object m_ExData;

    public WndData(object exData)
    {
        m_ExData = exData;
    }

    #region Proprety

    public object ExData
    {
        get { return m_ExData; }
    }
    #endregion
}
