/*
 * Checks MainLogic's start-up wiring in two ways. First, every message type named in
 * MainLogic.MessageRegistration.cs must have a processor on MainLogic's observer. Second, a login
 * message sent through NetworkMgr must reach a loopback server. The registered types are read by
 * reflection from the observer's private m_Processors. The names are found by a regular expression
 * run over the source file, which is located by walking up from the test's base directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Start
{
    public class StartTests
    {
        /// <summary>
        /// Reads each pair's message type through the private field m_Processors. The field name
        /// here must match the observer's own field name.
        /// </summary>
        private static List<GameMsgType> Registered(NetMsgObserver observer)
        {
            FieldInfo field = typeof(NetMsgObserver).GetField("m_Processors", BindingFlags.NonPublic | BindingFlags.Instance);
            List<GameMsgType> types = new List<GameMsgType>();
            foreach (NetMsgProcessorPair pair in (List<NetMsgProcessorPair>)field.GetValue(observer))
            {
                types.Add(pair.getMsgType());
            }
            return types;
        }

        [Fact]
        public void StartRegistersAProcessorForEachMessageTypeRegNetMsgNames()
        {
            GameObject go = new GameObject("MainLogic");
            MainLogic main = go.AddComponent<MainLogic>();
            try
            {
                List<GameMsgType> registered = Registered(main.NetObserver);
                DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
                // Walks up through parent directories until one holds
                // src/MainLogic.MessageRegistration.cs.
                while (!File.Exists(Path.Combine(dir.FullName, "src", "MainLogic.MessageRegistration.cs")))
                {
                    dir = dir.Parent;
                }
                string source = File.ReadAllText(Path.Combine(dir.FullName, "src", "MainLogic.MessageRegistration.cs"));
                // Captures each identifier written as GameMsgType.Name followed by a comma and a
                // space, as in the registration call's arguments.
                MatchCollection names = Regex.Matches(source, @"GameMsgType\.(\w+), ");
                // Requiring more than 150 matches keeps the loop below from passing with nothing
                // to check if the pattern stops matching.
                Assert.True(names.Count > 150);
                foreach (System.Text.RegularExpressions.Match name in names)
                {
                    Assert.Contains((GameMsgType)Enum.Parse(typeof(GameMsgType), name.Groups[1].Value), registered);
                }
                Assert.Contains(GameMsgType.MSG_S2C_GuideStepRes, registered);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(go);
            }
        }

        [Fact]
        public void ConnectMessageSendsTheLoginMessageOnTheWire()
        {
            GameObject go = new GameObject("MainLogic");
            go.AddComponent<MainLogic>();
            try
            {
                GameMsg_C2S_Login login = new GameMsg_C2S_Login();
                login.m_strAccountName = "tester";
                NetworkMgr.SendMsg(login);
                using (Loopback server = new Loopback())
                {
                    // Ticks the engine and sleeps 10 ms, up to 200 times, which is at least two
                    // seconds of waiting, until the loopback stream has data.
                    for (int i = 0; i < 200 && !server.Stream.DataAvailable; i++)
                    {
                        Engine.Tick(0.02f);
                        System.Threading.Thread.Sleep(10);
                    }
                    // Whatever the server reads must be a message whose type is MSG_ACCOUNT_Login,
                    // the wire type of the login message sent above.
                    Assert.NotNull(server.Read(out GameMsgType sent));
                    Assert.Equal(GameMsgType.MSG_ACCOUNT_Login, sent);
                }
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(go);
            }
        }
    }
}
