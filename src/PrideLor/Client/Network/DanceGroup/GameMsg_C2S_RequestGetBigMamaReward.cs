namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Asks for the big mama activity's reward.
    /// </summary>
    public class GameMsg_C2S_RequestGetBigMamaReward : GameMsgBase
    {
        public GameMsg_C2S_RequestGetBigMamaReward()
            : base(GameMsgType.MSG_C2S_RequestGetBigMamaReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
