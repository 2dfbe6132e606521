namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The zone and stage chosen for the lantern room.
    /// </summary>
    public class GameMsg_C2S_ChangeLanternStageInfo : GameMsgBase
    {
        public byte m_nZoneID;
        public byte m_nStageID;

        public GameMsg_C2S_ChangeLanternStageInfo()
            : base(GameMsgType.MSG_C2S_ChangeLanternStageInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nZoneID);
            DataOut.PutByte(m_nStageID);
            return true;
        }
    }
}
