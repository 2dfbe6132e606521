namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Asks what buying crystals as a VIP gives; it has no body.
    /// </summary>
    public class GameMsg_C2S_GetVipBuyCrystalInfo : GameMsgBase
    {
        public GameMsg_C2S_GetVipBuyCrystalInfo()
            : base(GameMsgType.MSG_C2S_GetVipBuyCrystalInfo)
        {
        }
    }
}
