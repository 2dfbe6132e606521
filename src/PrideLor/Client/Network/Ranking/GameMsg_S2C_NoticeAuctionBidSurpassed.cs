/*
 * Declares a server message with no payload of its own and no doDecode; CreateMsg builds a new
 * instance.
 */
namespace PrideLor.Client.Network.Ranking
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_NoticeAuctionBidSurpassed : GameMsgBase
    {
        public GameMsg_S2C_NoticeAuctionBidSurpassed()
            : base(GameMsgType.MSG_S2C_NoticeAuctionBidSurpassed)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NoticeAuctionBidSurpassed();
        }
    }
}
