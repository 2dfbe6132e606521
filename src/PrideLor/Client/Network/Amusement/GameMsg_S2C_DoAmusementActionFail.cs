namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// A refused action in the amusement room: the error tip's key.
    /// </summary>
    public class GameMsg_S2C_DoAmusementActionFail : GameMsgBase
    {
        public string m_strError;

        public GameMsg_S2C_DoAmusementActionFail()
            : base(GameMsgType.MSG_S2C_DoAmusementActionFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DoAmusementActionFail();
        }
    }
}
