namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// A refused entry into an amusement room: the error tip's key.
    /// </summary>
    public class GameMsg_S2C_EnterAmusementRoomFail : GameMsgBase
    {
        public string m_strError;

        public GameMsg_S2C_EnterAmusementRoomFail()
            : base(GameMsgType.MSG_S2C_EnterAmuseRoomFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterAmusementRoomFail();
        }
    }
}
