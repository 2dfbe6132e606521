/*
 * Decodes the result of claiming agenda rewards. The payload is a result byte, two unsigned times,
 * the entry's string id and a count-prefixed array of friend ids. ToString gives a short summary
 * for logs.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 领取议程奖励返回 MSG_S2C_StarShow_GetAnnRewardsRes
    /// </summary>
    public class GameMsg_S2C_StarShow_GetAnnRewardsRes : GameMsgBase
    {
        public StarShowGetAnnRewardsRes m_AnnRewardsRes;
        public uint m_nRefreshEndTime;
        public uint m_nServerUnixTime;
        public string m_StrId;
        public uint[] m_FriendArr;

        public GameMsg_S2C_StarShow_GetAnnRewardsRes()
            : base(GameMsgType.MSG_S2C_StarShow_GetAnnRewardsRes)
        {
        }

        public override string ToString()
        {
            // Prints only the array length, or 0 when the array is still null before decoding.
            return "m_AnnRewardsRes:" + m_AnnRewardsRes
                + ",m_StrId:" + m_StrId
                + ",m_FriendArr:" + (null == m_FriendArr ? 0 : m_FriendArr.Length);
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_AnnRewardsRes = (StarShowGetAnnRewardsRes)DataIn.GetByte();
            // The refresh end time comes before the server time on the wire; swapping these reads
            // would swap their values silently.
            m_nRefreshEndTime = DataIn.GetUInt();
            m_nServerUnixTime = DataIn.GetUInt();
            m_StrId = DataIn.GetPerfixString();
            // Count 0 yields an empty array; count 3 reads three unsigned ids in sequence.
            ushort count = DataIn.GetUShort();
            m_FriendArr = new uint[count];
            for (ushort i = 0; i < count; ++i)
            {
                m_FriendArr[i] = DataIn.GetUInt();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GetAnnRewardsRes();
        }
    }
}
