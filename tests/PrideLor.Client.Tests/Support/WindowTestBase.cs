using System;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Support
{
    /// <summary>
    /// A window test as the program runs it: the placeholders plugged in, MainLogic's object (its
    /// feature logics and the wait UI), and the client connected to a loopback server whose
    /// requests the test reads back; replies go to the observers through LogicNet.
    /// </summary>
    public abstract class WindowTestBase : IDisposable
    {
        private Loopback m_Loopback;
        private GameObject m_Main;

        protected WindowTestBase()
        {
            TestWindows.Install();
            m_Main = new GameObject("MainLogic");
            m_Main.AddComponent<MainLogic>();
            m_Loopback = new Loopback();
        }

        public void Dispose()
        {
            TestWindows.PutAway();
            UnityEngine.Object.DestroyImmediate(m_Main);
            MainLogic.DestroyMainPlayerData();
            m_Loopback.Dispose();
        }

        /// <summary>
        /// The body of the next request the client sent, which must be of that type; the login
        /// that MainLogic sends again on connecting, when an earlier test made one, is passed over.
        /// </summary>
        protected NetReadBuffer Request(GameMsgType type)
        {
            while (true)
            {
                NetReadBuffer body = m_Loopback.Read(out GameMsgType sent);
                Assert.True(body != null, "the client closed the connection");
                if (sent != GameMsgType.MSG_ACCOUNT_Login)
                {
                    Assert.Equal(type, sent);
                    return body;
                }
            }
        }

        /// <summary>One frame of the engine, in which a new window starts.</summary>
        protected static void Frame()
        {
            Engine.Tick(1f / 30f);
        }

        protected static void Reply(GameMsgType type, params Action<NetWriteBuffer>[] fields)
        {
            LogicNet.Deliver(type, LogicNet.Body(fields));
        }

        /// <summary>
        /// Sends a message to the object at the path in the shown window, as the host's typed line
        /// does (a button's message, with the button's object).
        /// </summary>
        protected static void Tap(UIFlag flag, string path, string message)
        {
            Assert.True(UIMgr.IsUIShowing(flag), flag + " is not showing");
            Transform t = UIMgr.GetUIWnd(flag).transform;
            GameObject go = path.Length > 0 ? t.Find(path).gameObject : t.gameObject;
            go.SendMessage(message, go, SendMessageOptions.RequireReceiver);
        }

        protected static T Part<T>(UIFlag flag, string path) where T : Component
        {
            return UIMgr.GetUIWnd(flag).transform.Find(path).GetComponent<T>();
        }
    }
}
