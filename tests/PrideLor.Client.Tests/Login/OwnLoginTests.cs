using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.UI;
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

        private static void WithOwnLogin(Action<UIWnd, GameObject, NetworkStream> test)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            ServerSetting.ServerIP = "127.0.0.1";
            ServerSetting.ServerPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            TestWindows.Install();
            GameObject main = new GameObject("MainLogic");
            main.AddComponent<MainLogic>();
            GameObject tipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
            Answer(tipsBox);
            try
            {
                NetworkMgr.ReConnectNet();
                using (TcpClient server = listener.AcceptTcpClient())
                {
                    MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.PrepareLogin());
                    Run(10);
                    Assert.True(UIMgr.IsUIShowing(UIFlag.ui_ownlogin));
                    NetworkStream stream = server.GetStream();
                    stream.ReadTimeout = 5000;
                    // What the connection sent by itself before anything was typed.
                    while (stream.DataAvailable)
                    {
                        NetReadBuffer head = Read(stream, 6);
                        head.GetUShort();
                        Read(stream, head.GetInt());
                    }
                    test(UIMgr.GetUIWnd(UIFlag.ui_ownlogin), tipsBox, stream);
                }
            }
            finally
            {
                Answer(tipsBox);
                TestWindows.PutAway();
                UnityEngine.Object.DestroyImmediate(tipsBox);
                UnityEngine.Object.DestroyImmediate(main);
                listener.Stop();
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

        private static NetReadBuffer Read(NetworkStream stream, int count)
        {
            byte[] data = new byte[count];
            for (int read = 0; read < count;)
            {
                read += stream.Read(data, read, count - read);
            }
            return new NetReadBuffer(data);
        }

        [Fact]
        public void TheTypedAccountAndPasswordGoOutAsTheLoginMessage()
        {
            WithOwnLogin((window, tipsBox, stream) =>
            {
                Type(window, "m_InputAccount", "tester");
                Type(window, "m_InputPwd", "secret");
                window.SendMessage("OnLoginBtnClick");

                NetReadBuffer head = Read(stream, 6);
                Assert.Equal(GameMsgType.MSG_ACCOUNT_Login, (GameMsgType)head.GetUShort());
                NetReadBuffer body = Read(stream, head.GetInt());
                Assert.Equal("tester", body.GetPerfixString());
                Assert.Equal(XQMD5.getMd5Hash("secret"), body.GetPerfixString());
                Assert.False(tipsBox.activeSelf);
            });
        }

        [Fact]
        public void AnEmptyPasswordIsRefusedWithTheTipsBoxAndSendsNothing()
        {
            WithOwnLogin((window, tipsBox, stream) =>
            {
                Type(window, "m_InputAccount", "tester");
                Type(window, "m_InputPwd", string.Empty);
                window.SendMessage("OnLoginBtnClick");
                Run(5);

                Assert.True(tipsBox.activeSelf);
                Assert.Equal(SystemTips.GetTipsContent("Login_MainEmptyPwd"), tipsBox.transform.Find("m_LabelContent").GetComponent<UILabel>().text);
                Assert.False(stream.DataAvailable);
            });
        }
    }
}
