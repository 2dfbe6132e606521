namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// A refused change of the amusement room's name or password: the error tip's key.
    /// </summary>
    public class GameMsg_S2C_ChangeAmusementRoomInfoFail : GameMsgBase
    {
        public string m_strError;

        public GameMsg_S2C_ChangeAmusementRoomInfoFail()
            : base(GameMsgType.MSG_S2C_ChangeAmuseRoomInfoFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeAmusementRoomInfoFail();
        }
    }
}
