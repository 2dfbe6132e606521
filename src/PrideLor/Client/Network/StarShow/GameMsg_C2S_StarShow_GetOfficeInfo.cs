/*
 * Requests the agent office agenda list under the GetAnnouncements message type. doEncode adds no
 * fields, so the message is the bare type alone.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 获取经纪人办公室议程 MSG_C2S_StarShow_GetAnnouncements
    /// </summary>
    public class GameMsg_C2S_StarShow_GetOfficeInfo : GameMsgBase
    {

        public GameMsg_C2S_StarShow_GetOfficeInfo()
            : base(GameMsgType.MSG_C2S_StarShow_GetAnnouncements)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
