namespace PrideLor.Client.Network
{
    /// <summary>
    /// The tip key of why the room could not be entered.
    /// </summary>
    public class GameMsg_S2C_EnterRoomFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_EnterRoomFail()
            : base(GameMsgType.MSG_S2C_EnterRoomFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterRoomFail();
        }
    }
}
