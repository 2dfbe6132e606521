namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// The sale state in MallSpecialData.m_LimitedEditionState; 0 is not open, and on sale is 2,
    /// the value the limited-edition list and rows test for.
    /// </summary>
    public enum MallLimitedEditionState
    {
        WaitBegin = 1,
        OnSale = 2,
        End = 3
    }
}
