using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Net.Sockets;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Logic;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Windows2
{
    /// <summary>
    /// A window test as the program runs it: the placeholders plugged in, MainLogic's object (its
    /// feature logics and the wait UI), and the client connected to a loopback server whose
    /// requests the test reads back; replies go to the observers through LogicNet.
    /// </summary>
    public abstract class WindowTestBase : IDisposable
    {
        private TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
        private TcpClient m_Server;
        private NetworkStream m_Stream;
        private GameObject m_Main;

        protected WindowTestBase()
        {
            Placeholder.Install();
            UIMgr.DestoryAllUI();
            m_Main = new GameObject("MainLogic");
            m_Main.AddComponent<MainLogic>();
            m_Listener.Start();
            ServerSetting.ServerIP = "127.0.0.1";
            ServerSetting.ServerPort = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
            NetworkMgr.InitNetwork();
            NetworkMgr.ReConnectNet();
            m_Server = m_Listener.AcceptTcpClient();
            m_Stream = m_Server.GetStream();
            m_Stream.ReadTimeout = 5000;
        }

        public void Dispose()
        {
            UIMgr.DestoryAllUI();
            Engine.Tick(0.1f);
            UnityEngine.Object.DestroyImmediate(m_Main);
            MainLogic.DestroyMainPlayerData();
            m_Server.Close();
            m_Listener.Stop();
        }

        /// <summary>
        /// The body of the next request the client sent, which must be of that type; the login
        /// that MainLogic sends again on connecting, when an earlier test made one, is passed over.
        /// </summary>
        protected NetReadBuffer Request(GameMsgType type)
        {
            while (true)
            {
                NetReadBuffer head = new NetReadBuffer(Read(6));
                GameMsgType sent = (GameMsgType)head.GetUShort();
                byte[] body = Read(head.GetInt());
                if (sent != GameMsgType.MSG_ACCOUNT_Login)
                {
                    Assert.Equal(type, sent);
                    return new NetReadBuffer(body);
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
            NetWriteBuffer body = new NetWriteBuffer();
            foreach (Action<NetWriteBuffer> field in fields)
            {
                field(body);
            }
            LogicNet.Deliver(type, body);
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

        /// <summary>
        /// Gives the window's prefab the art that a prefab carries and the placeholders lack, for
        /// the windows that show an item's icon: a blank texture in each script's empty texture
        /// field, there and in the item prefabs its lists are made from.
        /// </summary>
        protected static void GiveArt(UIFlag flag)
        {
            GiveArt((GameObject)Resources.Load("UI/" + flag), new HashSet<GameObject>());
        }

        private static void GiveArt(GameObject prefab, HashSet<GameObject> given)
        {
            given.Add(prefab);
            foreach (MonoBehaviour script in prefab.GetComponentsInChildren<MonoBehaviour>(true))
            {
                foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.FieldType == typeof(Texture2D) && f.GetValue(script) == null)
                    {
                        f.SetValue(script, new Texture2D(1, 1));
                    }
                    GameObject item = f.FieldType == typeof(GameObject) ? (GameObject)f.GetValue(script) : null;
                    if (item != null && item.transform.root != prefab.transform && !given.Contains(item))
                    {
                        GiveArt(item, given);
                    }
                }
            }
        }

        protected static T Part<T>(UIFlag flag, string path) where T : Component
        {
            return UIMgr.GetUIWnd(flag).transform.Find(path).GetComponent<T>();
        }

        private byte[] Read(int count)
        {
            byte[] data = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = m_Stream.Read(data, read, count - read);
                Assert.True(n > 0, "the client closed the connection");
                read += n;
            }
            return data;
        }
    }
}
