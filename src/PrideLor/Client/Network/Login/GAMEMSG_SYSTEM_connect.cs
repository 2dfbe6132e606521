namespace PrideLor.Client.Network.Login
{
    /// <summary>
    /// Raised by NetworkMgr, not sent by the server: the connection has opened (m_bSucceed) or
    /// failed to open.
    /// </summary>
    public class GAMEMSG_SYSTEM_connect : GameMsgBase
    {
        public bool m_bSucceed = false;

        public GAMEMSG_SYSTEM_connect()
            : base(GameMsgType.MSG_SYSTEM_Connect)
        {
        }
    }
}
