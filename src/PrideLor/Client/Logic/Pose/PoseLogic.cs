/*
 * Registers one handler, for the unlocked pose update, and hands the reply's pose array straight
 * to PoseData.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Pose;

namespace PrideLor.Client.Logic.Pose
{
    /// <summary>
    /// 姿势: the unlocked poses into PoseData. The amusement screen takes the pose unlock reply
    /// itself.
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
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateUnlockedPose, OnUpdateUnlockedPose);
        }

        private void OnUpdateUnlockedPose(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateUnlockedPose res = msg as GameMsg_S2C_UpdateUnlockedPose;
            if (res != null)
            {
                // The array is passed as received; nothing here filters or copies it.
                PoseData.UpdateUnlockedPoses(res.m_UnlockedPoseArr);
            }
        }
    }
}
