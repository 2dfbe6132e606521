/*
 * Decodes a ushort error code, then a ushort count, then that many records, each read into a new
 * DanceGroupRecordInfo.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The group's records.
    /// </summary>
    public class GameMsg_S2C_DanceGroupGetRecrodsResult : GameMsgBase
    {
        public ushort m_nErrorCode;
        public List<DanceGroupRecordInfo> m_recordList = new List<DanceGroupRecordInfo>();

        public GameMsg_S2C_DanceGroupGetRecrodsResult()
            : base(GameMsgType.MSG_S2C_DanceGroupGetRecrodsResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The list is read whatever the error code is, so even a failure reply must carry a
            // count. A count of 0 gives an empty list.
            m_nErrorCode = DataIn.GetUShort();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                // A new object for each record, so entries stay independent. Records are appended
                // in wire order.
                DanceGroupRecordInfo record = new DanceGroupRecordInfo();
                record.doDecode(DataIn);
                m_recordList.Add(record);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupGetRecrodsResult();
        }
    }
}
