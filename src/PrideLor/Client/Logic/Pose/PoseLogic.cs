using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Pose
{
    /// <summary>
    /// 姿势. The amusement screen takes the pose unlock reply itself.
    /// </summary>
    public class PoseLogic : BaseLogic
    {
        public PoseLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static PoseLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new PoseLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
        }
    }
}
