using System;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

namespace PrideLor.Client.Tests.Parts
{
    public class PartsTests
    {
        private static void LampLine(ushort announceType, string text)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutString("admin");
            body.PutUInt(0);
            body.PutByte(0);
            body.PutBool(false);
            body.PutUShort(0);
            body.PutUShort(0);
            body.PutShort(1);
            body.PutByte((byte)ChatChannel.Admin);
            body.PutString(text);
            body.PutByte(0);
            body.PutUShort(announceType);
            LogicNet.Deliver(GameMsgType.MSG_S2C_CHAT, body);
        }

        [Fact]
        public void StudioStateRepliesReachStudioData()
        {
            GameObject go = new GameObject("MainLogic");
            go.AddComponent<MainLogic>();
            try
            {
                NetWriteBuffer begin = new NetWriteBuffer();
                begin.PutByte((byte)StudioState.Begin);
                LogicNet.Deliver(GameMsgType.MSG_S2C_ChangeStudioStateSuc, begin);
                Assert.Equal(StudioState.Begin, StudioData.StudioState);
                Assert.True(StudioData.m_StudioBegin);
                NetWriteBuffer free = new NetWriteBuffer();
                free.PutByte((byte)StudioState.Free);
                LogicNet.Deliver(GameMsgType.MSG_S2C_NotifyChangeStudioState, free);
                Assert.Equal(StudioState.Free, StudioData.StudioState);
                Assert.False(StudioData.m_StudioBegin);
            }
            finally
            {
                Object.DestroyImmediate(go);
            }
        }

        [Fact]
        public void LampLineIsKeptOnlyAfterItsConfigAndShownByPriority()
        {
            GameObject go = new GameObject("MainLogic");
            go.AddComponent<MainLogic>();
            try
            {
                ChatData.ClearAdminCache();
                LampLine(5, "before");
                Assert.Null(ChatData.GetAdminChatFirst());
                NetWriteBuffer config = new NetWriteBuffer();
                config.PutUShort(2);
                config.PutUShort(5);
                config.PutByte((byte)HorseRaceSkin.Love);
                config.PutByte(1);
                config.PutInt(2);
                config.PutUShort(6);
                config.PutByte((byte)HorseRaceSkin.Shout);
                config.PutByte(1);
                config.PutInt(1);
                LogicNet.Deliver(GameMsgType.MSG_S2C_HorseRaceLampConfig, config);
                LampLine(5, "second");
                LampLine(6, "first");
                ChatInfo first = ChatData.GetAdminChatFirst();
                Assert.Equal("first", first.Txt);
                Assert.Equal(HorseRaceSkin.Shout, first.m_SkinType);
                ChatData.RemoveAdminChat(0);
                Assert.Equal("second", ChatData.GetAdminChatFirst().Txt);
                ChatData.RemoveAdminChat(0);
                Assert.Null(ChatData.GetAdminChatFirst());
            }
            finally
            {
                ChatData.ClearAdminCache();
                Object.DestroyImmediate(go);
            }
        }

        // The tests below run frames, so the windows that other tests left are put away first.
        [Fact]
        public void SharedStudioPhotoIsReportedByTheStudioWindow()
        {
            TestWindows.Install();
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
                    LogicNet.Deliver(GameMsgType.MSG_S2C_CanSocialShareFirst, canShare);
                    StudioData.m_StudioType = StudioType.Single;
                    StudioData.m_Me = new StudioPlayerInfo() { m_bHost = true };
                    UIMgr.ShowUISync(UIFlag.ui_studio_interior);
                    Transform panel = UIMgr.GetUIWnd(UIFlag.ui_studio_interior).transform.Find("m_CaptureDock/PhotoCapturePanel");
                    panel.Find("m_PhotoBtn").gameObject.SendMessage("OnClick");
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

        [Fact]
        public void PaymentIsAnsweredUnpaidOnTheNextFrame()
        {
            TestWindows.PutAway();
            string answer = null;
            PCommonLogic.SendPaymentMessage();
            PCommonLogic.SendPayMsgCallBack(result => answer = result);
            Assert.Null(answer);
            Engine.Tick(0.02f);
            Assert.Equal(PCommonLogic.PAY_RESULT_UNPAID, answer);
        }
    }
}
