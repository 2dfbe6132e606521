namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// A refused change of the amusement room's host: the error tip's key.
    /// </summary>
    public class GameMsg_S2C_ChangeAmusementRoomHostFail : GameMsgBase
    {
        public string m_strError;

        public GameMsg_S2C_ChangeAmusementRoomHostFail()
            : base(GameMsgType.MSG_S2C_AmusePromoteHostFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeAmusementRoomHostFail();
        }
    }
}
