using System;
using System.Threading;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Login
{
    /// <summary>
    /// The own-login window as the start opens it (MainLogic.PrepareLogin through UIMgr, its
    /// prefab the host's placeholder), with the tips box of the first scene and a connection to a
    /// server on this machine: what is typed into its inputs and its login button.
    /// </summary>
    public class OwnLoginTests
    {
        private static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.Tick(0.1f);
                Thread.Sleep(5);
            }
        }

        private static void WithOwnLogin(Action<UIWnd, GameObject, Loopback> test)
        {
            TestWindows.Install();
            GameObject main = new GameObject("MainLogic");
            main.AddComponent<MainLogic>();
            GameObject tipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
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
                Answer(tipsBox);
                TestWindows.PutAway();
                UnityEngine.Object.DestroyImmediate(tipsBox);
                UnityEngine.Object.DestroyImmediate(main);
            }
        }

        /// <summary>Answers the boxes that wait, as the user taps their yes button.</summary>
        private static void Answer(GameObject tipsBox)
        {
            for (int i = 0; i < 50 && tipsBox.activeSelf; i++)
            {
                tipsBox.SendMessage("OnClickYes");
            }
        }

        private static void Type(UIWnd window, string input, string text)
        {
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
                Run(5);

                Assert.True(tipsBox.activeSelf);
                Assert.Equal(SystemTips.GetTipsContent("Login_MainEmptyPwd"), tipsBox.transform.Find("m_LabelContent").GetComponent<UILabel>().text);
                Assert.False(server.Stream.DataAvailable);
            });
        }
    }
}
