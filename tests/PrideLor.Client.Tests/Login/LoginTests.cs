/*
 * Tests the login screens, the role-creation window and the login server list. WithOwnLogin starts
 * the real MainLogic login flow on a loopback server until the own-login window is up. It then
 * drains what the connection sent on its own and hands the window, the tips box and the server to
 * the test body. The other tests deliver logic messages directly and watch global state, messages
 * or the server parser. Each test restores what it changed.
 */
using System;
using System.Threading;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Json;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.AntiAddictionTip;
using PrideLor.Client.Logic.Login;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Login
{
    public class LoginTests
    {
        /// <summary>
        /// Each frame advances simulated time by 0.1s and also sleeps 5ms, so real time passes
        /// between frames as well.
        /// </summary>
        private static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.Tick(0.1f);
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// The order matters. The tips box is answered before anything starts, the login flow gets
        /// ten frames to show its window, and the socket is drained. Only then does the test run,
        /// so the server reads only what the test's own actions send.
        /// </summary>
        private static void WithOwnLogin(Action<UIWnd, GameObject, Loopback> test)
        {
            TestWindows.Install();
            GameObject main = new GameObject("MainLogic");
            main.AddComponent<MainLogic>();
            GameObject tipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
            // A box left open from earlier could block the login flow, so it is answered first.
            Answer(tipsBox);
            try
            {
                using (Loopback server = new Loopback())
                {
                    MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.PrepareLogin());
                    Run(10);
                    Assert.True(UIMgr.IsUIShowing(UIFlag.ui_ownlogin));
                    // What the connection sent by itself before anything was typed.
                    while (server.Stream.DataAvailable)
                    {
                        server.Read(out _);
                    }
                    test(UIMgr.GetUIWnd(UIFlag.ui_ownlogin), tipsBox, server);
                }
            }
            finally
            {
                // Cleanup answers any box the test left open before the windows are put away and
                // the objects destroyed.
                Answer(tipsBox);
                TestWindows.PutAway();
                UnityEngine.Object.DestroyImmediate(tipsBox);
                UnityEngine.Object.DestroyImmediate(main);
            }
        }

        /// <summary>Answers the boxes that wait, as the user taps their yes button.</summary>
        private static void Answer(GameObject tipsBox)
        {
            // The bound of 50 taps ends the loop even if the box keeps reappearing.
            for (int i = 0; i < 50 && tipsBox.activeSelf; i++)
            {
                tipsBox.SendMessage("OnClickYes");
            }
        }

        private static void Type(UIWnd window, string input, string text)
        {
            // Sets the text directly on the named child's UIInput, as if it had been typed.
            window.transform.Find(input).GetComponent<UIInput>().text = text;
        }

        [Fact]
        public void TheTypedAccountAndPasswordGoOutAsTheLoginMessage()
        {
            WithOwnLogin((window, tipsBox, server) =>
            {
                Type(window, "m_InputAccount", "tester");
                Type(window, "m_InputPwd", "secret");
                window.SendMessage("OnLoginBtnClick");

                NetReadBuffer body = server.Read(out GameMsgType sent);
                Assert.Equal(GameMsgType.MSG_ACCOUNT_Login, sent);
                // The account goes out as a prefixed string, followed by the MD5 hash of the
                // password rather than the password itself.
                Assert.Equal("tester", body.GetPerfixString());
                Assert.Equal(XQMD5.getMd5Hash("secret"), body.GetPerfixString());
                Assert.False(tipsBox.activeSelf);
            });
        }

        [Fact]
        public void AnEmptyPasswordIsRefusedWithTheTipsBoxAndSendsNothing()
        {
            WithOwnLogin((window, tipsBox, server) =>
            {
                Type(window, "m_InputAccount", "tester");
                Type(window, "m_InputPwd", string.Empty);
                window.SendMessage("OnLoginBtnClick");
                // Five frames give the refusal time to show its box before the checks run.
                Run(5);

                Assert.True(tipsBox.activeSelf);
                Assert.Equal(SystemTips.GetTipsContent("Login_MainEmptyPwd"), tipsBox.transform.Find("m_LabelContent").GetComponent<UILabel>().text);
                // No bytes waiting on the server side means no login message was sent.
                Assert.False(server.Stream.DataAvailable);
            });
        }

        [Fact]
        public void LoginActivationReplyStopsTheWait()
        {
            // A fresh observer with only the login logic registered, so only the login handlers
            // react to the delivery.
            NetMsgObserver observer = new NetMsgObserver();
            LoginLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            bool stopped = false;
            Callback onStop = () => stopped = true;
            Messenger.AddListener("MSGWAIT_STOP", onStop);
            NetWriteBuffer body = new NetWriteBuffer();
            // An activation result of 1 must broadcast MSGWAIT_STOP.
            body.PutByte(1);
            LogicNet.Deliver(GameMsgType.MSG_ACCOUNT_CheckActivateResult, body);
            // The listener is removed before the assert, so a failure does not leave it on the
            // global Messenger for later tests.
            Messenger.RemoveListener("MSGWAIT_STOP", onStop);
            observer.Disable();
            Assert.True(stopped);
        }

        [Fact]
        public void TheRoleEntersTheWorldOnceTheMallGoodsHaveCome()
        {
            // Clears mall goods left by earlier tests, so the goods count as arriving only with
            // the later delivery.
            MallGoodsData.DestroyData();
            MainLogicScope.With(() =>
            {
                // Delivers every message of a successful login and role entry except the mall
                // goods.
                LogicNet.Deliver(GameMsgType.MSG_ACCOUNT_LoginResult, LogicNet.Body(b => b.PutByte(0), b => b.PutString("")));
                LogicNet.Deliver(GameMsgType.MSG_S2C_CreateRoleSuc, LogicNet.EnterMessage(
                    ("MallDataMgr", new byte[4]),
                    ("VIP", new byte[18]),
                    ("playerInfo", LogicNet.Body(b => b.PutUShort(0), b => b.PutUInt(1001), b => b.PutString("Tester"), b => b.PutBool(true), b => b.PutByte(0), b => b.PutByte(0), b => b.PutBool(false), b => b.PutInt(0), b => b.PutString(""), b => b.PutUInt(0), b => b.PutUShort(0)).ToArray())));
                LogicNet.Deliver(GameMsgType.MSG_S2C_BlackList, LogicNet.Body(b => b.PutUShort(0)));
                LogicNet.Deliver(GameMsgType.MSG_S2C_DanceGroupInfo, LogicNet.Body(LogicNet.Zeros(97)));
                LogicNet.Deliver(GameMsgType.MSG_S2C_SerializeItemInfo, LogicNet.Body(b => b.PutBool(true), b => b.PutUShort(2), b => b.PutUShort(0)));
                LogicNet.Deliver(GameMsgType.MSG_S2C_GuideStepRes, LogicNet.Body(b => b.PutBool(true), b => b.PutByte(0), b => b.PutUShort(0)));
                MainLogicScope.Run(2);
                // With everything else delivered, the role has still not entered the world.
                Assert.False(AntiAddictionData.HasEnterWorld);

                // Delivering the goods is the last step, and the role enters the world within two
                // frames.
                LogicNet.Deliver(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, LogicNet.MallGoods());
                MainLogicScope.Run(2);
                Assert.True(AntiAddictionData.HasEnterWorld);
            });
        }

        [Fact]
        public void AnEmptyNicknameIsRefusedAndANicknameIsAskedForWithTheChosenSex()
        {
            using (WindowServer server = new WindowServer())
            {
                CreateRoleUI_Control wnd = TestWindows.Show<CreateRoleUI_Control>(UIFlag.ui_createrole, null);
                wnd.gameObject.SendMessage("OnClickOK");
                // An OK with no nickname sends nothing and only shows this tip.
                Assert.Equal("CreateRole_EmptyNick", server.Tip());

                TestWindows.Part<UIInput>(wnd, "m_InputName").text = "Tester";
                wnd.gameObject.SendMessage("OnClickBoy");
                wnd.gameObject.SendMessage("OnClickOK");
                NetReadBuffer sent = server.Next(GameMsgType.MSG_C2S_CreateRole);
                Assert.Equal("Tester", sent.GetPerfixString());
                // The request carries the nickname and then the sex as one byte; OnClickBoy chose
                // Male.
                Assert.Equal((byte)Sex_Type.Male, sent.GetByte());
                Assert.True(MainLogic.UnCreateRoleFlag);
                // The flag is static, so it is reset for later tests.
                MainLogic.UnCreateRoleFlag = false;
            }
        }

        // The login server list: recommended (section 1) first, then hot (2), then the rest, each by
        // id from high to low; the first upload endpoint and the version are kept.
        [Fact]
        public void ServerListSortsRecommendedThenHotByIdDescending()
        {
            string json = "{\"servers\":[" +
                "{\"id\":\"1\",\"state\":\"0\",\"name\":\"a\",\"ip\":\"127.0.0.1\",\"str\":\"\",\"section\":\"0\"}," +
                "{\"id\":\"2\",\"state\":\"0\",\"name\":\"b\",\"ip\":\"127.0.0.1\",\"str\":\"\",\"section\":\"2\"}," +
                "{\"id\":\"3\",\"state\":\"0\",\"name\":\"c\",\"ip\":\"127.0.0.1\",\"str\":\"\",\"section\":\"1\"}," +
                "{\"id\":\"4\",\"state\":\"0\",\"name\":\"d\",\"ip\":\"127.0.0.1\",\"str\":\"\",\"section\":\"0\"}]," +
                "\"upload\":[{\"ip\":\"127.0.0.1\",\"port\":\"8080\"}],\"versioncode\":\"1.0.3\"}";
            CParserServerInfo parser = new CParserServerInfo();
            parser.Parse(Json.Parse(json) as JsonNode_Object);

            var list = parser.GetServerList();
            // Worked example: id 3 is section 1 and goes first, id 2 is section 2 and goes next.
            // Ids 4 and 1 are both section 0 and follow by id from high to low.
            Assert.Equal(new[] { 3, 2, 4, 1 }, list.ConvertAll(s => s.m_ServerId).ToArray());
            Assert.Equal(8080, parser.UploadIPInfo.m_Port);
            Assert.Equal("1.0.3", parser.Version);
            // An id that is not in the list gives null rather than throwing.
            Assert.Null(parser.GetServerInfoById(5));
        }
    }
}
