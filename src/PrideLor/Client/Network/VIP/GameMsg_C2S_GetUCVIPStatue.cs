namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The UC VIP level the platform reports, for which the server answers with the reward state.
    /// </summary>
    public class GameMsg_C2S_GetUCVIPStatue : GameMsgBase
    {
        public int level;

        public GameMsg_C2S_GetUCVIPStatue()
            : base(GameMsgType.MSG_C2S_GetUCVIPStatue)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(level);
            return true;
        }
    }
}
