/*
 * Requests the information for ranking reward claims. There are no fields to send, so doEncode
 * returns true without writing to the buffer.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 获取领取奖励排名的信息 MSG_C2S_StarShow_GetRankRewardInfo
    /// </summary>
    public class GameMsg_C2S_StarShow_GetRankRewardInfo : GameMsgBase
    {

        public GameMsg_C2S_StarShow_GetRankRewardInfo()
            : base(GameMsgType.MSG_C2S_StarShow_GetRankRewardInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
