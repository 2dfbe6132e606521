namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// The online state of a temporary list (FriendTempType) could not be had.
    /// </summary>
    public class GameMsg_S2C_GetTempListPlayerOnlineInfoFail : GameMsgBase
    {
        public byte m_nListType;

        public GameMsg_S2C_GetTempListPlayerOnlineInfoFail()
            : base(GameMsgType.MSG_S2C_GetTempListPlayerInfoFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nListType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetTempListPlayerOnlineInfoFail();
        }
    }
}
