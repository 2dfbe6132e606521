
/*
 * Decodes one friend's ranking entry: ID, name, rank, star total, then the best zone and best
 * stage names, read in that order. The string fields start empty, so an entry that is never
 * decoded has no null names.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternFriendRank
    {
        public uint m_FriendID;
        public string m_FriendName = string.Empty;
        public ushort m_FriendRank;
        public ushort m_FriendStar;
        public string m_FriendBestZone = string.Empty;
        public string m_FriendBestStage = string.Empty;

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_FriendID = DataIn.GetUInt();
            m_FriendName = DataIn.GetPerfixString();
            m_FriendRank = DataIn.GetUShort();
            m_FriendStar = DataIn.GetUShort();
            m_FriendBestZone = DataIn.GetPerfixString();
            m_FriendBestStage = DataIn.GetPerfixString();
        }
    }
}
