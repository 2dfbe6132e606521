namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Enters a stage of the main or themed plot, once or ten times.
    /// </summary>
    public class GameMsg_C2S_RequestEnterStage : GameMsgBase
    {
        public bool m_IsMainStage;
        public byte m_ZoneIndex;
        public byte m_StageIndex;
        public bool m_IsTenTime;

        public GameMsg_C2S_RequestEnterStage()
            : base(GameMsgType.MSG_C2S_RequestEnterStage)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_IsMainStage);
            DataOut.PutByte(m_ZoneIndex);
            DataOut.PutByte(m_StageIndex);
            DataOut.PutBool(m_IsTenTime);
            return true;
        }
    }
}
