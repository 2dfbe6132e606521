/*
 * Decodes a ushort count of idol entries into a dictionary keyed by each entry's byte IdolID.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The group's idols: a ushort count, then each idol.
    /// </summary>
    public class GameMsg_S2C_GetDanceGroupIdolInfoRes : GameMsgBase
    {
        /// <summary>
        /// Byte keys, so at most 256 distinct idols can be held, however large the count is.
        /// </summary>
        public Dictionary<byte, DanceGroupIdolInfo> m_dictIdolInfo = new Dictionary<byte, DanceGroupIdolInfo>();

        public GameMsg_S2C_GetDanceGroupIdolInfoRes()
            : base(GameMsgType.MSG_S2C_GetDanceGroupIdolInfoRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                DanceGroupIdolInfo idolInfo = new DanceGroupIdolInfo();
                idolInfo.doDecode(DataIn);
                // Uses indexer assignment, not Add, so a repeated IdolID replaces the earlier
                // entry instead of throwing. For example, ids 3, 5, 3 leave two entries, and the
                // later 3 is kept.
                m_dictIdolInfo[idolInfo.IdolID] = idolInfo;
            }
            return true;
        }
    }
}
