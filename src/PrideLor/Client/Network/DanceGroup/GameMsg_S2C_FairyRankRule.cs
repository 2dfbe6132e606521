/*
 * Decodes a server message bound to MSG_S2C_FAIRYLAND_RANK_CONFIG whose whole body is one
 * length-prefixed string.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The fairy land ranking's rule text.
    /// </summary>
    public class GameMsg_S2C_FairyRankRule : GameMsgBase
    {
        /// <summary>
        /// Stays empty until doDecode runs.
        /// </summary>
        public string m_strRule = string.Empty;

        public GameMsg_S2C_FairyRankRule()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_RANK_CONFIG)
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
            return new GameMsg_S2C_FairyRankRule();
        }
    }
}
