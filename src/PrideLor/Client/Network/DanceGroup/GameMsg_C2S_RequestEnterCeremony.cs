namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Asks to enter the group's ceremony room.
    /// </summary>
    public class GameMsg_C2S_RequestEnterCeremony : GameMsgBase
    {
        public GameMsg_C2S_RequestEnterCeremony()
            : base(GameMsgType.MSG_C2S_RequestEnterCeremony)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
