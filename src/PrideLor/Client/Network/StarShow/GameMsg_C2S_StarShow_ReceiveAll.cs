/*
 * Requests pickup of all friends in one message. It carries no friend ids, so doEncode writes
 * nothing after the type.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 接受所有好友，只检查上限 MSG_C2S_StarShow_ReceiveAll
    /// </summary>
    public class GameMsg_C2S_StarShow_ReceiveAll : GameMsgBase
    {

        public GameMsg_C2S_StarShow_ReceiveAll()
            : base(GameMsgType.MSG_C2S_StarShow_ReceiveAll)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
