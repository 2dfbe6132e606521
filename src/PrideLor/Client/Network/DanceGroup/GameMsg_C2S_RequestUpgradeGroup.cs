namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Asks to raise the group one level.
    /// </summary>
    public class GameMsg_C2S_RequestUpgradeGroup : GameMsgBase
    {
        public GameMsg_C2S_RequestUpgradeGroup()
            : base(GameMsgType.MSG_C2S_RequestUpgradeGroup)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
