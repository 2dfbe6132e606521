namespace PrideLor.Client.Network.Ranking
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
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
