using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Windows1
{
    public class CreateRoleTests
    {
        [Fact]
        public void AnEmptyNicknameIsRefusedAndANicknameIsAskedForWithTheChosenSex()
        {
            using (WindowServer server = new WindowServer())
            {
                CreateRoleUI_Control wnd = TestWindows.Show<CreateRoleUI_Control>(UIFlag.ui_createrole, null);
                wnd.gameObject.SendMessage("OnClickOK");
                Assert.Equal("CreateRole_EmptyNick", server.Tip());

                TestWindows.Part<UIInput>(wnd, "m_InputName").text = "Tester";
                wnd.gameObject.SendMessage("OnClickBoy");
                wnd.gameObject.SendMessage("OnClickOK");
                NetReadBuffer sent = server.Next(GameMsgType.MSG_C2S_CreateRole);
                Assert.Equal("Tester", sent.GetPerfixString());
                Assert.Equal((byte)Sex_Type.Male, sent.GetByte());
                Assert.True(MainLogic.UnCreateRoleFlag);
                MainLogic.UnCreateRoleFlag = false;
            }
        }
    }
}
