using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Windows1
{
    public class ChangeConstellationTests
    {
        [Fact]
        public void ABirthdayThatIsNoDateIsRefusedAndADateIsAskedFor()
        {
            using (WindowServer server = new WindowServer())
            {
                PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
                player.RoleAttr = new PlayerAttr();
                player.RoleAttr.Constellation = 3;
                CommonLogicData.MainPlayer = player;
                try
                {
                    ChangeConstellationUI_Control wnd = TestWindows.Show<ChangeConstellationUI_Control>(UIFlag.ui_changeconstellation, null);
                    Engine.Tick(0.01f);
                    Assert.Equal("Constellation3", TestWindows.Part<UILabel>(wnd, "m_CurConstellation").text);
                    TestWindows.Part<UIInput>(wnd, "m_InputYear").text = "2001";
                    TestWindows.Part<UIInput>(wnd, "m_InputMonth").text = "2";
                    TestWindows.Part<UIInput>(wnd, "m_InputDay").text = "29";
                    wnd.gameObject.SendMessage("OnClickOK");
                    Assert.Equal("ChangeConstellation_Res1", server.Tip());
                    Assert.True(server.Idle());

                    TestWindows.Part<UIInput>(wnd, "m_InputDay").text = "28";
                    wnd.gameObject.SendMessage("OnClickOK");
                    NetReadBuffer sent = server.Next(GameMsgType.MSG_C2S_ChangeConstellation);
                    Assert.Equal("2001", sent.GetPerfixString());
                    Assert.Equal("2", sent.GetPerfixString());
                    Assert.Equal("28", sent.GetPerfixString());

                    NetWriteBuffer body = new NetWriteBuffer();
                    body.PutByte((byte)ChangeConstellationResult.CHANGECONSTELLATION_SUCCESS);
                    body.PutString("2001-2-28");
                    body.PutByte(11);
                    LogicNet.Deliver(GameMsgType.MSG_S2C_ChangeConstellationRes, body);
                    Assert.Equal("ChangeConstellation_Res0", server.Tip());
                    Assert.False(UIMgr.IsUIShowing(UIFlag.ui_changeconstellation));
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
