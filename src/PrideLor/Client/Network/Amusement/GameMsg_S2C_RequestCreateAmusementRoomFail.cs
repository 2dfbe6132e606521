namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// A refused creation of an amusement room: the error tip's key.
    /// </summary>
    public class GameMsg_S2C_RequestCreateAmusementRoomFail : GameMsgBase
    {
        public string m_strError;

        public GameMsg_S2C_RequestCreateAmusementRoomFail()
            : base(GameMsgType.MSG_S2C_CreateAmuseRoomFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCreateAmusementRoomFail();
        }
    }
}
