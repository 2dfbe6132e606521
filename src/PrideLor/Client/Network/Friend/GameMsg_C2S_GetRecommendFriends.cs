/*
 * Recommended-friends request. doEncode writes the refresh-type byte, then m_nRefreshCount as a
 * signed int, so negative counts are sent as written.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Friend
{
   public class GameMsg_C2S_GetRecommendFriends: GameMsgBase
    {
        public byte m_nRefreshType;//0:第一次刷新，1:刷新按钮
        public int m_nRefreshCount;
        public GameMsg_C2S_GetRecommendFriends() :
            base(GameMsgType.MSG_C2S_GetRecommendFriends)
        {
           
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRefreshType);
            DataOut.PutInt(m_nRefreshCount);
            return true;
        }
    }
}
