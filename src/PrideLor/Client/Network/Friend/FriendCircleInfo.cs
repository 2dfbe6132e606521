/*
 * Decodes one relation circle entry: a ushort relation id, then two uint counts, total first and
 * active second.
 */
namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// 好友关系圈
    /// </summary>
    public class FriendCircleInfo
    {
        public ushort m_nRelation;                              // 边缘类型ID
        public uint m_nTotalCount;                              // 总人数，包含闲逛
        public uint m_nActiveCount;                             // 在线玩家

        public FriendCircleInfo() { }

        public void doDecode( NetReadBuffer DataIn )
        {
            m_nRelation = DataIn.GetUShort();
            m_nTotalCount = DataIn.GetUInt();
            m_nActiveCount = DataIn.GetUInt();
        }
    }
}
