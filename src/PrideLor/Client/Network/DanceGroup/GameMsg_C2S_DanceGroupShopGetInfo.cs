/*
 * Request for the shop's contents. doEncode writes no body, so the message type alone carries the
 * request, and it always returns true.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 舞团商店客户端请求商店信息
    /// </summary>
    public class GameMsg_C2S_DanceGroupShopGetInfo : GameMsgBase
    {
        public GameMsg_C2S_DanceGroupShopGetInfo()
            : base(GameMsgType.MSG_C2S_DanceGroupShopGetInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
