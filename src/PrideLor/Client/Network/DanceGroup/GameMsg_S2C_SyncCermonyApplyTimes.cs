/*
 * Reads one int, the ceremony apply count; CreateMsg returns a new instance each call, and
 * m_nCeremonyApplyCount stays 0 until doDecode fills it from the buffer.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// How many ceremonies the group has applied for.
    /// </summary>
    public class GameMsg_S2C_SyncCermonyApplyTimes : GameMsgBase
    {
        public int m_nCeremonyApplyCount;

        public GameMsg_S2C_SyncCermonyApplyTimes()
            : base(GameMsgType.MSG_S2C_SyncCermonyApplyTimes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCeremonyApplyCount = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncCermonyApplyTimes();
        }
    }
}
