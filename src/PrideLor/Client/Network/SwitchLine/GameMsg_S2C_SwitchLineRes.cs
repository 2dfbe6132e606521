/*
 * Decodes the server's answer to a line-switch request: a single result byte kept in m_Res, whose
 * values SwitchOpCode names, 0 meaning success.
 */
namespace PrideLor.Client.Network.SwitchLine
{
    /// <summary>
    /// The result of a line switch (a SwitchOpCode byte).
    /// </summary>
    public class GameMsg_S2C_SwitchLineRes : GameMsgBase
    {
        public byte m_Res;

        public GameMsg_S2C_SwitchLineRes()
            : base(GameMsgType.MSG_S2C_SwitchLineRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Res = DataIn.GetByte();
            return true;
        }

        /// <summary>
        /// Returns a new, empty message on each call, so doDecode fills a fresh instance each time.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchLineRes();
        }
    }
}
