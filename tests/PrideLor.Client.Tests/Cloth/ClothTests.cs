/*
 * Feeds cloth messages straight into their registered logic and checks the stored results. A group
 * selection must set the current group and raise the select-group message once. An effect sync
 * must replace the theme-check suit list with the synced entry.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.ThemeCheck;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Cloth
{
    public class ClothTests : ObserverTestBase
    {
        [Fact]
        public void SelectedClothGroupBecomesCurrentAndIsAnnounced()
        {
            ClothGroupLogic.CreateLogic(m_Observer).RegistNetMessage();
            int raised = 0;
            // The listener is removed in finally, so a failing delivery cannot leave it attached
            // for later tests.
            Callback onSelect = () => raised++;
            Messenger.AddListener("ClothGroup_SelectGroup", onSelect);
            try
            {
                NetWriteBuffer body = new NetWriteBuffer();
                // Group id 3, followed by an empty string and a zero count that end the body.
                body.PutByte(3);
                body.PutString("");
                body.PutUShort(0);
                LogicNet.Deliver(GameMsgType.MSG_S2C_SelectClothGroupRes, body);
            }
            finally
            {
                Messenger.RemoveListener("ClothGroup_SelectGroup", onSelect);
            }

            Assert.Equal(3, ClothGroupData.m_nCurrentGroupID);
            Assert.Equal(1, raised);
        }

        [Fact]
        public void ClothEffectSyncReplacesTheThemeCheckSuits()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ClothEffectLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            // One entry with effect transform id 42, followed by zeroed fields.
            body.PutUShort(1);
            body.PutUInt(42);
            body.PutUShort(0);
            body.PutUInt(0);
            body.PutUInt(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_SyncClothEffectTransformInfo, body);
            observer.Disable();
            Assert.Equal(42u, Assert.Single(ThemeCheckBase.SuitList).m_ClothEffectTransformID);
            // The list is nulled afterwards so the synced suit does not reach other tests.
            ThemeCheckBase.SuitList = null;
        }
    }
}
