/*
 * Server message whose body is a single prefixed string, read by doDecode into m_strError and
 * reported as success; a new instance from CreateMsg holds an empty string until then.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Why the spend-for-medal reward was not given, as shown text.
    /// </summary>
    public class GameMsg_S2C_GetCumulativeSpendForMedalRewardFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_GetCumulativeSpendForMedalRewardFail()
            : base(GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCumulativeSpendForMedalRewardFail();
        }
    }
}
