/*
 * Tests pose data. Records loaded with the required resources give each pose ID an entry for both
 * sexes, each with its own animation name. PoseData keeps the unlocked and new lists; they are
 * updated directly or through PoseLogic's handler for the unlocked-pose message. ClearData resets
 * that state before and after the checks.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Pose;
using PrideLor.Client.Logic.Pose;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Pose
{
    public class PoseTests
    {
        // Each record gives a pose to both sexes with its own animation; a pose with an unlock
        // rule stays locked until the server's unlocked list names it.
        [Fact]
        public void EachSexGetsItsPoseAndARuledPoseOpensOnceUnlocked()
        {
            // Runs the required-resource load to its end so PoseMgr holds the pose records before
            // they are read.
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            PoseInfo boy = StaticData.PoseMgr.GetPoseByID(3, Sex_Type.Male);
            Assert.Equal("boy_pose_3", boy.StrAniName);
            Assert.Equal("girl_pose_3", StaticData.PoseMgr.GetPoseByID(3, Sex_Type.Female).StrAniName);
            PoseData.ClearData();
            // After ClearData, pose 1 still counts as unlocked while pose 3 does not, so only a
            // pose with an unlock rule needs the server's list.
            Assert.True(PoseData.IsUnlockPos(StaticData.PoseMgr.GetPoseByID(1, Sex_Type.Female)));
            Assert.False(PoseData.IsUnlockPos(boy));
            // The list holds pose IDs as bytes; 3 is among them, so the male pose 3 opens.
            PoseData.UpdateUnlockedPoses(new byte[] { 3, 4 });
            Assert.True(PoseData.IsUnlockPos(boy));
            PoseData.ClearData();
        }

        [Fact]
        public void PosesUnlockedSinceTheLastListAreNew()
        {
            NetMsgObserver observer = new NetMsgObserver();
            PoseLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            // Pose 2 is unlocked and then taken off the new list, so it counts as already known
            // before the message arrives.
            PoseData.UpdateUnlockedPoses(new byte[] { 2 });
            PoseData.RemoveFromNewList(2);
            NetWriteBuffer body = new NetWriteBuffer();
            // The body is a count of 2 followed by the pose IDs 2 and 5 as bytes.
            body.PutUShort(2);
            body.PutByte(2);
            body.PutByte(5);
            LogicNet.Deliver(GameMsgType.MSG_S2C_UpdateUnlockedPose, body);
            observer.Disable();
            // Pose 2 was in the previous list and stays not new; pose 5 was not and becomes new.
            Assert.False(PoseData.IsNew(2));
            Assert.True(PoseData.IsNew(5));
            PoseData.ClearData();
        }
    }
}
