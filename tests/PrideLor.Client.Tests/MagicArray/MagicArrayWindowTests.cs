/*
 * Drives the magic-array window through WindowTestBase's helpers. One test syncs a config, taps
 * the free call and checks its request, then replies with one reward and finds one reward item in
 * the window. The other shows the window with no array and checks that a config sync with no
 * arrays does not throw. The static array list is reset, so each test starts with no array.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.MagicArray;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MagicArray;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.MagicArray
{
    public class MagicArrayWindowTests : WindowTestBase
    {
        // The magic array of the server's config shows with its scrolling line; a free call asks
        // the server and shows the reward that the reply carries.
        [Fact]
        public void AFreeCallShowsTheRewardOfTheReply()
        {
            // The config is delivered before the window opens, so the window shows an array and
            // its scrolling line. Its fields go in the exact order the sync reader consumes them.
            Reply(GameMsgType.MSG_S2C_SyncMagicArrayConfig, b =>
            {
                b.PutByte(1); b.PutInt(10); b.PutUShort(1);
                b.PutUShort(1); b.PutUShort(0); b.PutString("Star"); b.PutString("Call"); b.PutUInt(3600);
                b.PutByte(1); b.PutInt(100); b.PutInt(900);
                b.PutUInt(0); b.PutInt(1); b.PutUShort(0); b.PutBool(false);
                b.PutUInt(0); b.PutInt(2); b.PutUShort(0); b.PutBool(false);
                b.PutUInt(0); b.PutUShort(1); b.PutString("Grand"); b.PutFloat(0); b.PutBool(false);
            });
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_magicarray, null);
                Frame();
                Tap(UIFlag.ui_magicarray, "", "OnClickCallOnceBtn");
                // The call request's first field is the ushort 1.
                Assert.Equal((ushort)1, Request(GameMsgType.MSG_C2S_RequestCallMagicArray).GetUShort());
                Reply(GameMsgType.MSG_S2C_RequestCallMagicArrayRes, b =>
                {
                    b.PutByte(0); b.PutUShort(1); b.PutFloat(600); b.PutUInt(0); b.PutInt(0);
                    // The reply carries one reward, so exactly one reward item must appear under
                    // m_RewardCtrl.
                    b.PutUShort(1); b.PutBool(false); b.PutByte(1); b.PutUInt(10001); b.PutUShort(1); b.PutInt(0);
                });
                Assert.Single(Part<MagicArray_RewardControl>(UIFlag.ui_magicarray, "m_RewardCtrl").GetComponentsInChildren<RewardWithVipGlobItem>());
            }
            finally
            {
                // Clearing the static list lets the next test open the window with no array.
                MagicArrayData.m_ListMagicArray = new List<MagicArrayInfo>();
            }
        }

        // Shown before any config, the window holds no array; a config sync then passes quietly.
        [Fact]
        public void AConfigSyncReachingTheWindowWithoutAnArrayThrowsNothing()
        {
            UIMgr.ShowUISync(UIFlag.ui_magicarray, null);
            Frame();
            // A sync with zero arrays reaches the open window; the test passes as long as nothing
            // is thrown.
            Reply(GameMsgType.MSG_S2C_SyncMagicArrayConfig, b => { b.PutByte(1); b.PutInt(10); b.PutUShort(0); });
        }
    }
}
