/*
 * Drives the friend windows through WindowTestBase. A friend update fills the friend list, and
 * tapping its row selects that friend in the option list. In the application window, the two pop
 * lists choose a relation and then a call, and the chosen call is what the sent application
 * carries. Each test clears the static friend data it filled, so the next test starts without it.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Friend
{
    public class FriendWindowTests : WindowTestBase
    {
        /// <summary>
        /// Path of the first cloned friend row under the list's grid; its name label and click
        /// handler are reached from here.
        /// </summary>
        private const string Row = "m_FriendList/m_FriendItemGrid/FriendUI_Item(Clone)";

        [Fact]
        public void AFriendShowsInTheListAndItsRowOpensItsOptions()
        {
            Reply(GameMsgType.MSG_S2C_UpdateFriendInfo, b => b.PutUInt(2001), b => b.PutString("Bella"), b => b.PutString(string.Empty),
                b => b.PutByte(2), b => b.PutUShort(10), b => b.PutUShort(1), b => b.PutUShort(0), b => b.PutBool(false), b => b.PutUShort(0),
                b => b.PutBool(false), b => b.PutUShort(0), b => b.PutUShort(0), b => b.PutUShort(0), b => b.PutUShort(0));
            UIMgr.ShowUISync(UIFlag.ui_friend, null, UIFlag.ui_world);
            Frame();

            Assert.Equal("Bella", Part<UILabel>(UIFlag.ui_friend, Row + "/nameUILabel").text);
            Tap(UIFlag.ui_friend, Row, "OnClickEvent");
            Assert.Equal(2001u, Part<FriendUI_OptionList>(UIFlag.ui_friend, "m_FriendList/m_OptionList").m_CurSelFriend.m_nRoleID);
            FriendData.ClearFriendCache();
        }

        /// <summary>
        /// Clicks the given row of a pop list in the application window, then runs a frame so the
        /// choice reaches the window before the next check.
        /// </summary>
        private static void Choose(string popList, int row)
        {
            Part<PopListPanel>(UIFlag.ui_friend_apply, popList).GetComponentsInChildren<PopListItem>()[row].SendMessage("OnClickOption");
            Frame();
        }

        // The application's pop lists each tell their own handler: a relation's choice lists its
        // calls, and the call chosen is the one the application sends.
        [Fact]
        public void TheApplicationSendsTheCallChosenUnderTheRelationChosen()
        {
            // Relations 4 "Family" (calls 7 and 8) and 5 "Mates" (call 9), then call entries 7
            // Sister, 8 Brother and 9 Buddy. Relation row 1 is therefore Mates, whose only call is
            // Buddy.
            Reply(GameMsgType.MSG_S2C_FriendCircleConfigInfo, b => b.PutUShort(2), b => b.PutUShort(4), b => b.PutString("Family"), b => b.PutUShort(2),
                b => b.PutUShort(7), b => b.PutUShort(8), b => b.PutUShort(5), b => b.PutString("Mates"), b => b.PutUShort(1), b => b.PutUShort(9), b => b.PutUShort(3),
                b => b.PutUShort(7), b => b.PutString("Sister"), b => b.PutByte(0), b => b.PutUShort(8), b => b.PutString("Brother"), b => b.PutByte(0),
                b => b.PutUShort(9), b => b.PutString("Buddy"), b => b.PutByte(0));
            Assert.NotNull(PrideLor.Client.Logic.VIP.VIPData.Instance);
            UIMgr.ShowUISync(UIFlag.ui_friend_apply, new FriendUIApplyData { m_nRoleId = 2001, m_strRoleName = "Nina" });
            Frame();

            Choose("m_PopCtrl/m_RelationsPop", 1);
            Assert.Equal("Buddy", Part<UILabel>(UIFlag.ui_friend_apply, "m_PopCtrl/m_CallsPop/m_selectText").text);
            // Back on row 0, Family, call row 1 is 8, so the application is expected to carry role
            // 2001 and call 8.
            Choose("m_PopCtrl/m_RelationsPop", 0);
            Choose("m_PopCtrl/m_CallsPop", 1);
            Tap(UIFlag.ui_friend_apply, string.Empty, "OnClickSubmit");
            NetReadBuffer application = Request(GameMsgType.MSG_C2S_FriendApplication);
            Assert.Equal((2001u, 8), (application.GetUInt(), application.GetUShort()));
            FriendCircleData.CleatData();
        }
    }
}
