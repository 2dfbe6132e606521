using PrideLor.Client.Common;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Chat
{
    public class ChatWindowTests : PlaceholderWindowTestBase
    {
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
