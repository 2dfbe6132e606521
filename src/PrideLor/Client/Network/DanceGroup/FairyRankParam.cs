/*
 * Decodes one rank row from the buffer: a length-prefixed name, then the role id, then the rank
 * value.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    public class FairyRankParam
    {
        public string m_StrName;
        public uint m_RoleId;
        public int m_RankValue;
        
        public void doDecode(NetReadBuffer DataIn)
        {
            this.m_StrName = DataIn.GetPerfixString();
            this.m_RoleId = DataIn.GetUInt();
            this.m_RankValue = DataIn.GetInt();
        }
    }
}
