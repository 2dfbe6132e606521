/*
 * Checks StarShowData both directly and through StarShowLogic's handlers. The role data sync sets
 * the model level and the game clock, and a successful upgrade sets the new level. An empty daily
 * refresh is taken with no friend list asked for. The guide steps run in order to Max and can be
 * reverted. Static star show data is cleared before or after these tests, so one test's state does
 * not reach the next.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.StarShow
{
    public class StarShowTests
    {
        [Fact]
        public void ModelLevelFollowsTheSyncAndASuccessfulUpgrade()
        {
            NetMsgObserver observer = new NetMsgObserver();
            StarShowLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer sync = new NetWriteBuffer();
            sync.PutByte(3);
            sync.PutUInt(100);
            // The third field, 5000, becomes GameUnixTime.Now.
            sync.PutUInt(5000);
            LogicNet.Deliver(GameMsgType.MSG_S2C_StarShow_SyncRoleData, sync);
            Assert.Equal(3, StarShowData.CurModelLevel);
            Assert.Equal(5000u, GameUnixTime.Now);
            NetWriteBuffer upgrade = new NetWriteBuffer();
            upgrade.PutByte((byte)StarShowLevelUpRes.Success);
            // After the success result comes the new level 4, which replaces the synced level 3.
            upgrade.PutByte(4);
            LogicNet.Deliver(GameMsgType.MSG_S2C_StarShow_ModelUpgradeRes, upgrade);
            observer.Disable();
            Assert.Equal(4, StarShowData.CurModelLevel);
            StarShowData.ClearAllData();
        }

        // The day's refresh comes before any friend list was asked for.
        [Fact]
        public void TheDaysRefreshWithNoFriendListIsTaken()
        {
            StarShowData.ClearAllData();
            NetMsgObserver observer = new NetMsgObserver();
            StarShowLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            try
            {
                // There is no assertion, so the test passes as long as delivering the empty
                // refresh throws nothing.
                LogicNet.Deliver(GameMsgType.MSG_S2C_StarShow_SyncRefresh, new NetWriteBuffer());
            }
            finally
            {
                observer.Disable();
            }
        }

        [Fact]
        public void GuideWalksTheStepsInOrderAndEndsAtMax()
        {
            // Stopping first clears any guide another test left running, so the restart begins at
            // DialogAgent1.
            StarShowData.StopReGuide();
            StarShowData.StartReguide();
            Assert.Equal(StarShowGuideStep.DialogAgent1, StarShowData.CurGuideStep);
            Assert.True(StarShowData.IsGuiding());
            Assert.False(StarShowData.IsGuidingAgent());
            StarShowData.GoToNextGuide();
            // Two steps past DialogAgent1 reach TabAgent, where IsGuidingAgent turns true.
            StarShowData.GoToNextGuide();
            Assert.Equal(StarShowGuideStep.TabAgent, StarShowData.CurGuideStep);
            Assert.True(StarShowData.IsGuidingAgent());
            while (StarShowData.CurGuideStep != StarShowGuideStep.Max)
            {
                StarShowData.GoToNextGuide();
            }
            Assert.False(StarShowData.IsGuiding());
            // Reverting to Max is refused. Reverting to a real step such as MyAnn is accepted, and
            // guiding resumes there.
            Assert.False(StarShowData.TryRevertGuide(StarShowGuideStep.Max));
            Assert.True(StarShowData.TryRevertGuide(StarShowGuideStep.MyAnn));
            Assert.True(StarShowData.IsGuidingMyAnn());
            StarShowData.StopReGuide();
        }
    }
}
