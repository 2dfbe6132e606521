namespace PrideLor.Client.Network
{
    /// <summary>
    /// The tip key of why the room was not made.
    /// </summary>
    public class GameMsg_S2C_CreateRoomFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_CreateRoomFail()
            : base(GameMsgType.MSG_S2C_CreateRoomFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateRoomFail();
        }
    }
}
