namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Missing from the first commit and written from its sender (VIPUI_Control): take the VIP
    /// growth reward; it carries its message type only.
    /// </summary>
    public class GameMSG_C2S_GetVIPExpReward : GameMsgBase
    {
        public GameMSG_C2S_GetVIPExpReward()
            : base(GameMsgType.MSG_C2S_GetVIPExpReward)
        {
        }
    }
}
