/*
 * Decodes a server notice whose whole body is one DanceGroupRecordInfo, filled in place by that
 * type's doDecode.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// One new record of the group.
    /// </summary>
    public class GameMsg_S2C_DanceGroupAddRecrodsNotify : GameMsgBase
    {
        /// <summary>
        /// Created up front and filled by doDecode, never replaced.
        /// </summary>
        public DanceGroupRecordInfo m_RecordInfo = new DanceGroupRecordInfo();

        public GameMsg_S2C_DanceGroupAddRecrodsNotify()
            : base(GameMsgType.MSG_S2C_DanceGroupAddRecordsNotify)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Returns true whatever the record decoder does.
            m_RecordInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupAddRecrodsNotify();
        }
    }
}
