namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Takes the VIP growth reward; it carries its message type only.
    /// </summary>
    public class GameMSG_C2S_GetVIPExpReward : GameMsgBase
    {
        public GameMSG_C2S_GetVIPExpReward()
            : base(GameMsgType.MSG_C2S_GetVIPExpReward)
        {
        }
    }
}
