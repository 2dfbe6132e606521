/*
 * Checks the studio's state messages and photo sharing, with a MainLogic in the scene to handle
 * them. The first test delivers a begin state and then a free state and reads each back from
 * StudioData. The second test allows social sharing for the studio and opens the studio interior
 * as a single-player host. It expects the photo and share buttons to send their requests to a
 * loopback server. Every object made for a test is destroyed in its finally block.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Studio
{
    public class StudioTests
    {
        [Fact]
        public void StudioStateRepliesReachStudioData()
        {
            GameObject go = new GameObject("MainLogic");
            go.AddComponent<MainLogic>();
            try
            {
                NetWriteBuffer begin = new NetWriteBuffer();
                begin.PutByte((byte)StudioState.Begin);
                // Begin, arriving through the change-success message, sets both the state and
                // m_StudioBegin.
                LogicNet.Deliver(GameMsgType.MSG_S2C_ChangeStudioStateSuc, begin);
                Assert.Equal(StudioState.Begin, StudioData.StudioState);
                Assert.True(StudioData.m_StudioBegin);
                NetWriteBuffer free = new NetWriteBuffer();
                free.PutByte((byte)StudioState.Free);
                // Free, arriving through the notify message, sets the state and clears
                // m_StudioBegin.
                LogicNet.Deliver(GameMsgType.MSG_S2C_NotifyChangeStudioState, free);
                Assert.Equal(StudioState.Free, StudioData.StudioState);
                Assert.False(StudioData.m_StudioBegin);
            }
            finally
            {
                Object.DestroyImmediate(go);
            }
        }

        // The tests below run frames, so the windows that other tests left are put away first.
        [Fact]
        public void SharedStudioPhotoIsReportedByTheStudioWindow()
        {
            // Install here is paired with PutAway in the finally block.
            TestWindows.Install();
            // Deleting the saved photo file makes the capture start with no earlier photo on disk.
            System.IO.File.Delete(PhotoCaptureControl.PhotoPath);
            GameObject go = new GameObject("MainLogic");
            go.AddComponent<MainLogic>();
            GameObject banner = Placeholder.SceneObject("ChatUI_ScrollAn", typeof(ChatUI_ScrollAnCtrl));
            try
            {
                using (Loopback server = new Loopback())
                {
                    NetWriteBuffer canShare = new NetWriteBuffer();
                    canShare.PutByte((byte)ShareUIFlag.Studio);
                    canShare.PutBool(true);
                    canShare.PutString("studio");
                    // Sharing must be allowed for the studio before the share button is pressed.
                    // The message carries the studio flag, true and the string studio.
                    LogicNet.Deliver(GameMsgType.MSG_S2C_CanSocialShareFirst, canShare);
                    StudioData.m_StudioType = StudioType.Single;
                    // The single type and the host role are set before the window opens.
                    StudioData.m_Me = new StudioPlayerInfo() { m_bHost = true };
                    UIMgr.ShowUISync(UIFlag.ui_studio_interior);
                    Transform panel = UIMgr.GetUIWnd(UIFlag.ui_studio_interior).transform.Find("m_CaptureDock/PhotoCapturePanel");
                    panel.Find("m_PhotoBtn").gameObject.SendMessage("OnClick");
                    // Each press must reach the server as its own request before the next button
                    // is pressed.
                    Assert.True(server.Sent(GameMsgType.MSG_C2S_PressPhotoButtonAction, 0.02f, 10));
                    panel.Find("m_ShareBtn").gameObject.SendMessage("OnClick");
                    Assert.True(server.Sent(GameMsgType.MSG_C2S_ActivitySocialShare, 0.02f, 10));
                }
            }
            finally
            {
                TestWindows.PutAway();
                StudioData.m_Me = null;
                Object.DestroyImmediate(banner);
                Object.DestroyImmediate(go);
            }
        }
    }
}
