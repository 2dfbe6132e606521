namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// The player search failed: the tips key of the error, and for a search in cool-down the seconds
    /// left.
    /// </summary>
    public class GameMsg_S2C_FindPlayerFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        public int m_coolTime;

        public GameMsg_S2C_FindPlayerFail()
            : base(GameMsgType.MSG_S2C_FindPlayerFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            m_coolTime = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FindPlayerFail();
        }
    }
}
