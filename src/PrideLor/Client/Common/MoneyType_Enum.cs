namespace PrideLor.Client.Common
{
    /// <summary>
    /// The currencies a mall good can be paid in, in the order of its prices (m_nPrice to
    /// m_nPrice3); a good's index in its goods map is its currency.
    /// </summary>
    public enum MoneyType_Enum : byte
    {
        Coin_Type,
        Love_Type,
        Risk_Type,
        Talent_Type,
    }
}
