using PrideLor.Client.Common;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Chat
{
    public class ChatWindowTests : WindowTestBase
    {
        [Fact]
        public void ALineThatComesWhileTheAllChannelsTabIsTickedShows()
        {
            // The scene's font set-up, which the chat list measures its lines with, as the start makes it.
            GameObject start = Placeholder.SceneObject("GameStart", typeof(GameStart));
            ChatWndParam param = new ChatWndParam();
            param.m_Channel = ChatChannel.Current;
            UIMgr.ShowUISync(UIFlag.ui_chat, param);
            Frame();
            UIMgr.GetUIWnd(UIFlag.ui_chat).gameObject.SendMessage("OnScreenComplexChannel", true);
            Reply(GameMsgType.MSG_S2C_CHAT, b => b.PutString("Nina"), b => b.PutUInt(2001), b => b.PutByte(2), LogicNet.Zeros(7),
                b => b.PutByte((byte)ChatChannel.Current), b => b.PutString("hello"), LogicNet.Zeros(3));
            // The window rebuilds its list every sixth frame.
            for (int i = 0; i < 6; i++)
            {
                Frame();
            }
            ChatUI_ContentItem row = UIMgr.GetUIWnd(UIFlag.ui_chat).GetComponentInChildren<ChatUI_ContentItem>();
            ChatData.ClearChatCache();
            Object.DestroyImmediate(start);
            GlobalValue.s_UIFont = null;
            Assert.Equal("Nina: hello", row.transform.Find("contentLabel").GetComponent<UILabel>().text);
        }

        // The chat window ticks its channel box itself as it opens, so its list shows the
        // channel's lines without a tap.
        [Fact]
        public void TheChatWindowListsItsChannelAsItOpens()
        {
            ChatData.AddChatHint(ChatChannel.Current, "hello");
            try
            {
                UIWnd chat = TestWindows.Show<ChatUI_Ctrl>(UIFlag.ui_chat, new ChatWndParam { m_Channel = ChatChannel.Current });
                Engine.Tick(0.03f);
                Assert.Single(TestWindows.Part(chat, "m_NormalChatList").GetComponentsInChildren<ChatUI_ContentItem>());
            }
            finally
            {
                ChatData.ClearChatCache();
            }
        }
    }
}
