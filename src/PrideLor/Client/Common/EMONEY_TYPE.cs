namespace PrideLor.Client.Common
{
    /// <summary>
    /// The currency of a star-show cost (a byte). Numbered as Money_Type: diamonds (MB), gold
    /// coins, bound diamonds.
    /// </summary>
    public enum EMONEY_TYPE : byte
    {
        DIAMOND = 1,
        MONEY = 2,
        DIAMOND_BIND = 3,
    }
}
