/*
 * Payload-free notification: its decode consumes no bytes and returns true every time, so only its
 * arrival matters.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_S2C_SyntUseXingYuanRes : GameMsgBase
    {
        public GameMsg_S2C_SyntUseXingYuanRes() : base(GameMsgType.MSG_S2C_SyntUseXingYuanRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
    }
}
