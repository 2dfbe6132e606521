using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Pose;
using PrideLor.Client.Logic.Pose;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Pose
{
    /// <summary>
    /// The pose table shipped in assets/StaticData, loaded with the login screen's required
    /// tables, as the action list reads it.
    /// </summary>
    public class PoseTableTests
    {
        // Each record gives a pose to both sexes with its own animation; a pose with an unlock
        // rule stays locked until the server's unlocked list names it.
        [Fact]
        public void EachSexGetsItsPoseAndARuledPoseOpensOnceUnlocked()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            PoseInfo boy = StaticData.PoseMgr.GetPoseByID(3, Sex_Type.Male);
            Assert.Equal("boy_pose_3", boy.StrAniName);
            Assert.Equal("girl_pose_3", StaticData.PoseMgr.GetPoseByID(3, Sex_Type.Female).StrAniName);
            PoseData.ClearData();
            Assert.True(PoseData.IsUnlockPos(StaticData.PoseMgr.GetPoseByID(1, Sex_Type.Female)));
            Assert.False(PoseData.IsUnlockPos(boy));
            PoseData.UpdateUnlockedPoses(new byte[] { 3, 4 });
            Assert.True(PoseData.IsUnlockPos(boy));
            PoseData.ClearData();
        }
    }
}
