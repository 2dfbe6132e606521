/*
 * Requests agent information. The message carries no payload, so doEncode writes nothing and only
 * the message type identifies the request.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 获取经纪人信息 MSG_C2S_StarShow_GetAgentInfo
    /// </summary>
    public class GameMsg_C2S_StarShow_GetAgentInfo : GameMsgBase
    {

        public GameMsg_C2S_StarShow_GetAgentInfo()
            : base(GameMsgType.MSG_C2S_StarShow_GetAgentInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
