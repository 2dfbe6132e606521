/*
 * Notification with no payload: doDecode reads nothing and always reports success, so the message
 * type alone carries the signal.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_S2C_SynUseXuYuanXingRes : GameMsgBase
    {
        public GameMsg_S2C_SynUseXuYuanXingRes() : base(GameMsgType.MSG_S2C_SynUseXuYuanXingRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
    }
}
