/*
 * Asks for the agenda currently being executed. The request has an empty body, so only the message
 * type tells the receiver what is asked.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 获取我正在执行的议程 MSG_C2S_StarShow_GetMyAnnouncement
    /// </summary>
    public class GameMsg_C2S_StarShow_GetMyAnnounce : GameMsgBase
    {

        public GameMsg_C2S_StarShow_GetMyAnnounce()
            : base(GameMsgType.MSG_C2S_StarShow_GetMyAnnouncement)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
