using PrideLor.Client.Common;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Logic;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Parts
{
    public class PartsTests
    {
        private static void Chat(ChatChannel channel, ushort announceType, string text)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutString("admin");
            body.PutUInt(0);
            body.PutByte(0);
            body.PutBool(false);
            body.PutUShort(0);
            body.PutUShort(0);
            body.PutShort(1);
            body.PutByte((byte)channel);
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
                Chat(ChatChannel.Admin, 5, "before");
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
                Chat(ChatChannel.Admin, 5, "second");
                Chat(ChatChannel.Admin, 6, "first");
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
    }
}
