using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.MsgBox
{
    /// <summary>
    /// 消息盒子. The info center replies have no message classes in the tree yet.
    /// </summary>
    public class MsgBoxLogic : BaseLogic
    {
        public MsgBoxLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static MsgBoxLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MsgBoxLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
        }
    }
}
