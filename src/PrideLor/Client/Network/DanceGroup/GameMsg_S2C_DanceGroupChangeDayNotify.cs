/*
 * Decodes a ushort count followed by that many DanceGroupRecordInfo entries. Each entry is read
 * into a new object and appended.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A new day: the group's records as they stand now.
    /// </summary>
    public class GameMsg_S2C_DanceGroupChangeDayNotify : GameMsgBase
    {
        /// <summary>
        /// doDecode appends to this list without clearing it, so decoding the same instance twice
        /// would hold both sets of records.
        /// </summary>
        public List<DanceGroupRecordInfo> m_recordList = new List<DanceGroupRecordInfo>();

        public GameMsg_S2C_DanceGroupChangeDayNotify()
            : base(GameMsgType.MSG_S2C_DanceGroupChangeDayNotify)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A count of 0 leaves the list empty. Because the count is a ushort, one message holds
            // at most 65535 records.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                // A fresh object for each record, so list entries never share state.
                DanceGroupRecordInfo record = new DanceGroupRecordInfo();
                record.doDecode(DataIn);
                m_recordList.Add(record);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupChangeDayNotify();
        }
    }
}
