/*
 * Decodes the server's notice that the lantern room has moved to a new stage: the zone and stage
 * ids, the target score and the crystals needed.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The lantern room's new stage, in the order of RoomData.ChangeLanternStage, which takes it.
    /// </summary>
    public class GameMsg_S2C_ChangeLanternStageInfoSuc : GameMsgBase
    {
        public byte m_nZoneID;
        public byte m_nStageID;
        public uint m_nTargetScore;
        public ushort m_nCrystalNeed;

        public GameMsg_S2C_ChangeLanternStageInfoSuc()
            : base(GameMsgType.MSG_S2C_ChangeLanternStageInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The reads go byte, byte, uint, ushort, one after another on DataIn, so changing the
            // width of any one of them shifts every field that follows.
            m_nZoneID = DataIn.GetByte();
            m_nStageID = DataIn.GetByte();
            m_nTargetScore = DataIn.GetUInt();
            m_nCrystalNeed = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeLanternStageInfoSuc();
        }
    }
}
