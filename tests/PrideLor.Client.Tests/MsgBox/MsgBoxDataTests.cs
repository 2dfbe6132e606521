using PrideLor.Client.Common;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.MsgBox
{
    public class MsgBoxDataTests : WindowTestBase
    {
        // In the amusement park, a message that comes into the message box lights the menu's dot,
        // and reading it (its entry leaves the box) puts the dot out.
        [Fact]
        public void AMessageThatComesInTheParkLightsTheMenusDotAndReadingItClearsIt()
        {
            // The server's clock is set, so no star show invitation is still open, and no star show
            // announcement that another test left waits for its award.
            GameUnixTime.Now = 1700000000;
            PrideLor.Client.Logic.StarShow.StarShowData.SerializeCanAwardTime(0);
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_amusementroom, null);
                UIWnd park = UIMgr.GetUIWnd(UIFlag.ui_amusementroom);
                Assert.False(TestWindows.Part(park, "m_GoMenuNew").activeSelf);
                MsgBoxData.AddMsg(MsgBoxInfoType.Call, UIFlag.ui_lanterninvite, null, "Anna");
                Assert.True(TestWindows.Part(park, "m_GoMenuNew").activeSelf);
                MsgBoxData.RemoveMsg(MsgBoxData.MsgList[0]);
                Assert.False(TestWindows.Part(park, "m_GoMenuNew").activeSelf);
            }
            finally
            {
                MsgBoxData.ClearMsgBoxCache();
                GameUnixTime.Now = 0;
            }
        }
    }
}
