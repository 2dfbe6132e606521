namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Asks for the big mama activity's stage now.
    /// </summary>
    public class GameMsg_C2S_RequestBigMamaStageInfo : GameMsgBase
    {
        public GameMsg_C2S_RequestBigMamaStageInfo()
            : base(GameMsgType.MSG_C2S_RequestBigMamaStageInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
