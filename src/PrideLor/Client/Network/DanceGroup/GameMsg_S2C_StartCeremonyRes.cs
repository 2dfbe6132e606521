/*
 * Reads the reply to starting a ceremony: an error-type byte, then, only when that byte is zero, a
 * ushort count followed by that many CeremonyRookieInfo records, each decoding itself from the
 * same buffer in turn.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The error type; on success the rookies of the ceremony follow.
    /// </summary>
    public class GameMsg_S2C_StartCeremonyRes : GameMsgBase
    {
        public byte m_nErrorType;
        public List<CeremonyRookieInfo> m_ListRookieInfos = new List<CeremonyRookieInfo>();

        public GameMsg_S2C_StartCeremonyRes()
            : base(GameMsgType.MSG_S2C_StartCeremonyRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            // Any non-zero error type stops reading here, so the list stays empty; for example
            // error type 2 reads one byte and no count at all.
            if (m_nErrorType == 0)
            {
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    CeremonyRookieInfo rookie = new CeremonyRookieInfo();
                    rookie.DoDecode(DataIn);
                    m_ListRookieInfos.Add(rookie);
                }
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StartCeremonyRes();
        }
    }
}
