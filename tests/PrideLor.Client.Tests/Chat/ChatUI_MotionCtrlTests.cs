using PrideLor.Client.Common;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Chat
{
    public class ChatUI_MotionCtrlTests : WindowTestBase
    {
        // The shipped chat motion table lists its emoticons in the chat window's emoticon panel,
        // a group a page: the small group's two first, the large group's one on its tab's page,
        // from where it is sent at once as a chat line of its code.
        [Fact]
        public void EachGroupsTabShowsItsOwnPageAndALargeOneIsSentAsItsCode()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            try
            {
                UIWnd chat = TestWindows.Show<ChatUI_Ctrl>(UIFlag.ui_chat, new ChatWndParam { m_Channel = ChatChannel.Current });
                Frame();
                Tap(UIFlag.ui_chat, "", "OnSubmitEmotionButton");
                Frame();
                Assert.Equal(2, TestWindows.Part(chat, "chatUI_MotionCtrl/m_MotionGrid").GetComponentsInChildren<ChatUI_MotionItem>().Length);

                TestWindows.Part(chat, "chatUI_MotionCtrl/m_GroupGrid").GetComponentsInChildren<ChatUI_GroupItem>()[1].SendMessage("OnClick");
                Frame();
                ChatUI_MotionItem[] rows = TestWindows.Part(chat, "chatUI_MotionCtrl/m_MotionGrid").GetComponentsInChildren<ChatUI_MotionItem>();
                Assert.Single(rows);

                rows[0].SendMessage("OnClick");
                NetReadBuffer line = Request(GameMsgType.MSG_C2S_CHAT);
                Assert.Equal(0u, line.GetUInt());
                Assert.Equal((byte)ChatChannel.Current, line.GetByte());
                Assert.Equal("#3#", line.GetPerfixString());
            }
            finally
            {
                ChatData.ClearChatCache();
            }
        }
    }
}
