namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// The group buying state in MallSpecialData.m_GroupBuyingState. On sale is 2, as for the
    /// special mall's other sales (MallSpecialState.OnSale).
    /// </summary>
    public enum MallGroupBuyingState
    {
        ONSALE = 2
    }
}
