namespace PrideLor.Client.Network
{
    /// <summary>
    /// The tip key of why the item stayed on the wish list.
    /// </summary>
    public class GameMsg_S2C_RemoveDesireItemFail : GameMsgBase
    {
        public string m_strEorror = string.Empty;

        public GameMsg_S2C_RemoveDesireItemFail()
            : base(GameMsgType.MSG_S2C_MALL_REMOVE_DESIRE_FAIL)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strEorror = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveDesireItemFail();
        }
    }
}
