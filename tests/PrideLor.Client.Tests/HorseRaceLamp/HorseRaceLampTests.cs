/*
 * Checks how admin chat lines become lamp lines. A line that arrives before the lamp config is not
 * kept; once the config has arrived, lines are kept and taken front first by their type's order.
 * LampLine builds an admin-channel chat body with a chosen announce type. A MainLogic object is
 * created for the test and destroyed in finally, together with clearing the admin cache.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.HorseRaceLamp
{
    public class HorseRaceLampTests
    {
        /// <summary>
        /// Only the text and the announce type vary; the rest of the chat body is fixed, with the
        /// channel set to Admin.
        /// </summary>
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
        public void LampLineIsKeptOnlyAfterItsConfigAndShownByPriority()
        {
            GameObject go = new GameObject("MainLogic");
            go.AddComponent<MainLogic>();
            try
            {
                // Cleared first so no earlier line is already waiting at the front.
                ChatData.ClearAdminCache();
                LampLine(5, "before");
                Assert.Null(ChatData.GetAdminChatFirst());
                NetWriteBuffer config = new NetWriteBuffer();
                // Two entries: type 5 with the Love skin and int 2, and type 6 with the Shout skin
                // and int 1. Line "first" (type 6) is expected ahead of "second" (type 5) though
                // sent later, so 6's 1 ranks before 5's 2.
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
                // Removing index 0 drops the front line, so "second" moves up; after the second
                // removal the cache is empty.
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
