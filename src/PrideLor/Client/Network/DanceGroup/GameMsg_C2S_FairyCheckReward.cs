namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Asks whether last fairy ranking's reward waits (answered by GameMsg_S2C_FairyCheckReward).
    /// </summary>
    public class GameMsg_C2S_FairyCheckReward : GameMsgBase
    {
        public GameMsg_C2S_FairyCheckReward()
            : base(GameMsgType.MSG_C2S_FAIRYLAND_CHECKISINRANK)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
