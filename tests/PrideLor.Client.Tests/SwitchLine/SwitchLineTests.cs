using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.SwitchLine
{
    public class SwitchLineTests
    {
        [Fact]
        public void ALineThatIsNoNumberIsRefusedAndANumberIsAskedFor()
        {
            using (WindowServer server = new WindowServer())
            {
                PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
                player.RoleAttr = new PlayerAttr();
                player.RoleAttr.CurLineName = "Line 1";
                CommonLogicData.MainPlayer = player;
                try
                {
                    SwitchLineUI_Control wnd = TestWindows.Show<SwitchLineUI_Control>(UIFlag.ui_switchline, null);
                    Assert.Equal("Line 1", TestWindows.Part<UILabel>(wnd, "m_CurLine").text);
                    TestWindows.Part<UIInput>(wnd, "m_InputLine").text = "two";
                    wnd.gameObject.SendMessage("OnClickOK");
                    Assert.Equal("SwitchLine_Error", server.Tip());
                    // Idle confirms that the refused entry sent no request at all.
                    Assert.True(server.Idle());
                    TestWindows.Part<UIInput>(wnd, "m_InputLine").text = "2";
                    wnd.gameObject.SendMessage("OnClickOK");
                    // The request carries the parsed number 2 as an int.
                    Assert.Equal(2, server.Next(GameMsgType.MSG_C2S_SwitchLine).GetInt());
                    Assert.False(UIMgr.IsUIShowing(UIFlag.ui_switchline));
                }
                finally
                {
                    CommonLogicData.MainPlayer = null;
                    Object.DestroyImmediate(player.gameObject);
                }
            }
        }
    }
}
