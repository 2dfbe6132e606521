/*
 * Builds the client request to skip a stage, encoded as one bool followed by two bytes.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Skips a stage of the main or themed plot.
    /// </summary>
    public class GameMsg_C2S_RequestSkipStage : GameMsgBase
    {
        public bool m_IsMainStage;
        public byte m_ZoneIndex;
        public byte m_StageIndex;

        public GameMsg_C2S_RequestSkipStage()
            : base(GameMsgType.MSG_C2S_RequestSkipStage)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // m_IsMainStage chooses between the main and the themed plot; the zone index and then
            // the stage index follow as one byte each, so neither index can exceed 255.
            DataOut.PutBool(m_IsMainStage);
            DataOut.PutByte(m_ZoneIndex);
            DataOut.PutByte(m_StageIndex);
            return true;
        }
    }
}
