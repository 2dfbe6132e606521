namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// A refused kick from the amusement room: the error tip's key.
    /// </summary>
    public class GameMsg_S2C_KickAmusementPlayerFail : GameMsgBase
    {
        public string m_strError;

        public GameMsg_S2C_KickAmusementPlayerFail()
            : base(GameMsgType.MSG_S2C_AmuseKickPlayerFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_KickAmusementPlayerFail();
        }
    }
}
