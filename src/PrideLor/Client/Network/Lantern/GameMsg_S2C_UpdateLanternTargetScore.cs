/*
 * Decodes the lantern room's new target score as a single uint.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The lantern room's new target score.
    /// </summary>
    public class GameMsg_S2C_UpdateLanternTargetScore : GameMsgBase
    {
        public uint m_nTargetScore;

        public GameMsg_S2C_UpdateLanternTargetScore()
            : base(GameMsgType.MSG_S2C_UpdateLanternTargetScore)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Only the score is sent here; the stage-change message, by contrast, carries the
            // target score together with the zone, stage and crystal cost.
            m_nTargetScore = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateLanternTargetScore();
        }
    }
}
