/*
 * Checks how server messages and the constellation window change the main player's role data. A
 * hand-built playerInfo block, wrapped in a login enter message, is delivered to a live MainLogic.
 * Signature results are delivered to RoleLogic on its own observer. The constellation window is
 * driven against a window server, checking both its refusal tip and the message it sends.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Title;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Role
{
    public class RoleTests
    {
        [Fact]
        public void TheLoginsPlayerInfoGivesTheMainPlayerItsConstellationAndLineAndTheTitlesFollow()
        {
            // The block is read in order. The asserts tie the byte 3, the bool after it, the int
            // 1, the string "Line1" and the uint 5 to the constellation, the change flag, the line
            // id, the line name and the current title.
            NetWriteBuffer info = new NetWriteBuffer();
            info.PutUShort(0);
            info.PutUInt(1001);
            info.PutString("Tester");
            info.PutBool(true);
            info.PutByte(0);
            info.PutByte(3);
            info.PutBool(true);
            info.PutInt(1);
            info.PutString("Line1");
            info.PutUInt(5);
            info.PutUShort(0);
            // The blocks of the login's enter message (stubs/GameServer/login.txt), the others zeros.
            NetWriteBuffer body = LogicNet.EnterMessage(("playerInfo", info.ToArray()), ("MallDataMgr", new byte[4]), ("VIP", new byte[18]));

            GameObject go = new GameObject("MainLogic");
            go.AddComponent<MainLogic>();
            try
            {
                LogicNet.Deliver(GameMsgType.MSG_S2C_CreateRoleSuc, body);
                // The role data is read after half a second of frame time has been ticked.
                Engine.Tick(0.5f);
                PlayerAttr attr = CommonLogicData.MainPlayer.RoleAttr;
                Assert.Equal("Tester", attr.RoleName);
                Assert.Equal(3, attr.Constellation);
                Assert.True(attr.IsCanChangeXingzuo);
                Assert.Equal(1, attr.CurLineID);
                Assert.Equal("Line1", attr.CurLineName);
                Assert.Equal(5u, TitleData.CurrentTitle);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(go);
                MainLogic.DestroyMainPlayerData();
                MallGoodsData.DestroyData();
            }
        }

        [Fact]
        public void SignatureChangeReachesTheMainPlayerOnlyOnSuccess()
        {
            NetMsgObserver observer = new NetMsgObserver();
            RoleLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleAttr = new PlayerAttr();
            player.RoleAttr.RoleID = 7;
            CommonLogicData.MainPlayer = player;
            NetWriteBuffer refused = new NetWriteBuffer();
            // With result byte 1 the signature stays empty. The reply with byte 0 writes its
            // string "hello".
            refused.PutByte(1);
            refused.PutString("refused");
            LogicNet.Deliver(GameMsgType.MSG_S2C_ChangeSignatureRes, refused);
            Assert.Equal(string.Empty, player.RoleAttr.Signature);
            NetWriteBuffer accepted = new NetWriteBuffer();
            accepted.PutByte(0);
            accepted.PutString("hello");
            LogicNet.Deliver(GameMsgType.MSG_S2C_ChangeSignatureRes, accepted);
            // The main player and the observer are reset before the last assert, so a failure
            // there leaves neither set.
            CommonLogicData.MainPlayer = null;
            observer.Disable();
            Assert.Equal("hello", player.RoleAttr.Signature);
        }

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
                    // 2001 is not divisible by 4, so it has no 29 February. The refusal tip comes
                    // up, and server.Idle() shows that nothing was sent.
                    TestWindows.Part<UIInput>(wnd, "m_InputDay").text = "29";
                    wnd.gameObject.SendMessage("OnClickOK");
                    Assert.Equal("ChangeConstellation_Res1", server.Tip());
                    Assert.True(server.Idle());

                    TestWindows.Part<UIInput>(wnd, "m_InputDay").text = "28";
                    wnd.gameObject.SendMessage("OnClickOK");
                    NetReadBuffer sent = server.Next(GameMsgType.MSG_C2S_ChangeConstellation);
                    // The year, month and day go out as three prefixed strings, exactly as typed.
                    Assert.Equal("2001", sent.GetPerfixString());
                    Assert.Equal("2", sent.GetPerfixString());
                    Assert.Equal("28", sent.GetPerfixString());

                    NetWriteBuffer body = new NetWriteBuffer();
                    // A success reply (a result byte, a date string and a byte) brings up the Res0
                    // tip and closes the window.
                    body.PutByte((byte)ChangeConstellationResult.CHANGECONSTELLATION_SUCCESS);
                    body.PutString("2001-2-28");
                    body.PutByte(11);
                    LogicNet.Deliver(GameMsgType.MSG_S2C_ChangeConstellationRes, body);
                    Assert.Equal("ChangeConstellation_Res0", server.Tip());
                    Assert.False(UIMgr.IsUIShowing(UIFlag.ui_changeconstellation));
                }
                finally
                {
                    // The main player is cleared and its object destroyed inside the server's
                    // using block, so both are gone before the server is disposed.
                    CommonLogicData.MainPlayer = null;
                    Object.DestroyImmediate(player.gameObject);
                }
            }
        }
    }
}
