/*
 * Opens the sign-in window over the world window and reads the check-in info request it sends. It
 * then answers with a reply built field by field, in read order, with one reward day. Tapping that
 * day's cloned item must send a check request. The request must carry 7, the value placed in the
 * reply after the UShort 1.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Signin
{
    public class SigninWindowTests : WindowTestBase
    {
        [Fact]
        public void TheDayToSignShowsItsRewardAndItsTapSignsThatDay()
        {
            UIMgr.ShowUISync(UIFlag.ui_signin, null, UIFlag.ui_world);
            Frame();
            Request(GameMsgType.MSG_C2S_GetCheckInInfo);
            Reply(GameMsgType.MSG_S2C_GetCheckInInfoResult, b => b.PutString("Help"), b => b.PutUInt(1700086400), b => b.PutUInt(0),
                b => b.PutUInt(1700000000), b => b.PutInt(0), b => b.PutUShort(0), b => b.PutUShort(1),
                b => b.PutUInt(7), b => b.PutUInt(0), b => b.PutUShort(0), b => b.PutInt(0), b => b.PutUInt(100), b => b.PutUInt(0),
                b => b.PutUInt(0), b => b.PutUInt(0), b => b.PutUShort(0));

            Tap(UIFlag.ui_signin, "m_ItemList/m_ItemsGrid/SigninUI_DayItem(Clone)", "OnClickDay");
            Assert.Equal(7u, Request(GameMsgType.MSG_C2S_Check).GetUInt());
        }
    }
}
