namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Asks for one page of the group buying, or of the goods matching the keywords while
    /// searching, laid out as the limited-edition sale's request.
    /// </summary>
    public class GameMsg_C2S_RequestGroupBuyingList : GameMsg_C2S_RequestLimitedEditionList
    {
        public GameMsg_C2S_RequestGroupBuyingList()
            : base(GameMsgType.MSG_C2S_RequestGroupBuyingList)
        {
        }
    }
}
