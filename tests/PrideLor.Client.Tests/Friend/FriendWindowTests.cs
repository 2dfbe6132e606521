using PrideLor.Client.Common;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Friend
{
    public class FriendWindowTests : WindowTestBase
    {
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
    }
}
