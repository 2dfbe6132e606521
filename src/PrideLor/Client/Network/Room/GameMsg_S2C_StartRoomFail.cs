namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The tip key of why the room could not start.
    /// </summary>
    public class GameMsg_S2C_StartRoomFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_StartRoomFail()
            : base(GameMsgType.MSG_S2C_StartRoomFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StartRoomFail();
        }
    }
}
