using PrideLor.Client.Network.OneYuan;

namespace PrideLor.Client.Logic.OneYuan
{
    /// <summary>
    /// Which one-yuan purchase is on offer to the player, and its price and rewards.
    /// </summary>
    public class OneYuanData
    {
        public static EUnitaryType OneYuanType = EUnitaryType.eUnitaryType_None;
        public static CUnitaryBuyInfo m_BuyInfo = null;
    }
}
