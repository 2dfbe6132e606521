/*
 * Checks that the chat window's skin list shows the shipped world channel skins and that a chosen,
 * confirmed skin becomes a change request. A skin status sync is queued before the window opens,
 * so the list can use those statuses. The rows are read back by their name labels, and the second
 * row's click followed by the confirm tap sends the request. The finally block nulls the static
 * skin dictionaries by reflection.
 */
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Chat
{
    public class ChatUI_SkinCtrlTests : WindowTestBase
    {
        // The skin list shows the shipped world channel skins; with the server's statuses (the
        // first in use, the second open) the second one chosen and confirmed is asked for.
        [Fact]
        public void ASkinChosenAndConfirmedIsAskedOfTheServer()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            // The status body is a ushort count of 2, then a short id and a status byte for each
            // skin: id 1 in use, id 2 unlocked.
            Reply(GameMsgType.MSG_S2C_SyncChatSkinStatus, b => b.PutUShort(2), b => b.PutShort(1), b => b.PutByte((byte)ChatSkinStatus.Using),
                b => b.PutShort(2), b => b.PutByte((byte)ChatSkinStatus.Unlocked));
            try
            {
                UIWnd chat = TestWindows.Show<ChatUI_Ctrl>(UIFlag.ui_chat, new ChatWndParam { m_Channel = ChatChannel.Current });
                Frame();
                Tap(UIFlag.ui_chat, "", "OnClickSkinBtn");
                Frame();
                ChatUI_SkinItem[] rows = TestWindows.Part(chat, "m_SkinList").GetComponentsInChildren<ChatUI_SkinItem>();
                // The names are compared in row order, so the list's order is checked too.
                Assert.Equal(new[] { "Plain", "Gold" }, System.Array.ConvertAll(rows, row => row.transform.Find("m_LblName").GetComponent<UILabel>().text));

                // Selecting the second row first is what lets the confirm tap on m_SkinList send a
                // request.
                rows[1].SendMessage("OnClick");
                Tap(UIFlag.ui_chat, "m_SkinList", "OnClickConfirm");
                NetReadBuffer request = Request(GameMsgType.MSG_C2S_ChangeChatSkin);
                // The window was opened on Current, but the request's channel byte is World; skin
                // id 2, the Gold row, follows as a short.
                Assert.Equal((byte)ChatChannel.World, request.GetByte());
                Assert.Equal((short)2, request.GetShort());
            }
            finally
            {
                // The statuses are the player's, kept for the session.
                foreach (string field in new[] { "s_SkinStatusDic", "s_UsingSkinDic" })
                {
                    // Both dictionaries are static, so nulling them keeps this test's statuses out
                    // of later tests.
                    typeof(ChatData).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                }
            }
        }
    }
}
