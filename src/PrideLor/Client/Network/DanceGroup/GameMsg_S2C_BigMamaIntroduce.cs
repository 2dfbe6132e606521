/*
 * Decodes a server message whose whole body is one length-prefixed string, read by
 * GetPerfixString.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The big mama activity's rule text.
    /// </summary>
    public class GameMsg_S2C_BigMamaIntroduce : GameMsgBase
    {
        /// <summary>
        /// Stays empty until doDecode runs.
        /// </summary>
        public string m_strRule = string.Empty;

        public GameMsg_S2C_BigMamaIntroduce()
            : base(GameMsgType.MSG_S2C_BigMamaIntroduce)
        {
        }

        /// <summary>
        /// Overwrites the rule on every decode and always returns true.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strRule = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BigMamaIntroduce();
        }
    }
}
