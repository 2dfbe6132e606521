/*
 * Decodes a failed UC VIP reward detail request, whose whole payload is one string read into
 * errorStr.
 */
namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The failure's tip key.
    /// </summary>
    public class GameMsg_S2C_GetUCVIPRewardDetailFail : GameMsgBase
    {
        /// <summary>
        /// It is empty rather than null until doDecode runs, so it can be read before decoding.
        /// </summary>
        public string errorStr = string.Empty;

        public GameMsg_S2C_GetUCVIPRewardDetailFail()
            : base(GameMsgType.MSG_S2C_GetUCVIPRewardDetailFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            errorStr = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetUCVIPRewardDetailFail();
        }
    }
}
