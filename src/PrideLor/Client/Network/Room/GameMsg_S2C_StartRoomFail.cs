namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line and its reader
    /// UIStarMentorStage: the tip key of why the room could not start.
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
