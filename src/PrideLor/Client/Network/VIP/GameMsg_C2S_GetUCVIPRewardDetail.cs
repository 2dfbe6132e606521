namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Asks for the rewards of a UC VIP level; the server answers with
    /// MSG_S2C_GetUCVIPRewardDetailSuc, which shows them, or MSG_S2C_GetUCVIPRewardDetailFail.
    /// </summary>
    public class GameMsg_C2S_GetUCVIPRewardDetail : GameMsgBase
    {
        public int level;

        public GameMsg_C2S_GetUCVIPRewardDetail()
            : base(GameMsgType.MSG_C2S_GetUCVIPRewardDetail)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(level);
            return true;
        }
    }
}
