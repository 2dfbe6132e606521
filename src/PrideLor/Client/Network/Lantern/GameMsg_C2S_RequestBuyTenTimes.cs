namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Buys ten times challenges; it has no body.
    /// </summary>
    public class GameMsg_C2S_RequestBuyTenTimes : GameMsgBase
    {
        public GameMsg_C2S_RequestBuyTenTimes()
            : base(GameMsgType.MSG_C2S_RequestBuyTenTimes)
        {
        }
    }
}
