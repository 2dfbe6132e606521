namespace PrideLor.Client.Network.Gene
{
    /// <summary>
    /// The info card of the role asked for, which GlobalFunc.GetOtherPlayerInfo opens.
    /// </summary>
    public class GameMsg_S2C_AskPlayInfo : GameMsgBase
    {
        public PrideLor.Client.Network.Friend.PlayerCardInfo m_PlayerInfo;

        public GameMsg_S2C_AskPlayInfo()
            : base(GameMsgType.MSG_S2C_GetRoleInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PlayerInfo = new PrideLor.Client.Network.Friend.PlayerCardInfo();
            m_PlayerInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AskPlayInfo();
        }
    }
}
