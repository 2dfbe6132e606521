using System.IO;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Data
{
    public class SettingsTests
    {
        // The client connects where assets/Servers.ini says, never to the address written in the code.
        [Fact]
        public void ServerSettingReadsServersIniFromAssets()
        {
            // Other tests may have loaded the settings already; start from an unloaded state.
            typeof(ServerSetting).GetField("s_ServerSetting", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            ServerSetting.InitServerSetting(Application.streamingAssetsPath + "/");

            Assert.Equal("127.0.0.1", ServerSetting.ServerIP);
            Assert.Equal(7750, ServerSetting.ServerPort);
            Assert.Equal("", ServerSetting.WWWDownLoadUrl);
        }

        // A key missing from PlayerSetting.ini gives the default, ChatPhoto counts as on only when it
        // is exactly 1, and a value set is written back to the file.
        [Fact]
        public void PlayerSettingDefaultsRulesAndWriteBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
            Directory.CreateDirectory(dir);
            File.WriteAllText(dir + "PlayerSetting.ini", "[ClothEffectLevel]\nEffectLevel=50\n[DownLoad]\nChatPhoto=2\n");
            typeof(PlayerSetting).GetField("s_PlayerSetting", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            PlayerSetting.InitPlayerSetting(dir);

            Assert.Equal(50, PlayerSetting.ClothEffectLevel);
            Assert.Equal(2, PlayerSetting.RhythmMode_AdjustRound);
            Assert.False(PlayerSetting.ShowChatPhoto);

            PlayerSetting.ClothEffectLevel = 30;
            XQIni saved = new XQIni();
            saved.LoadIni(dir + "PlayerSetting.ini", false, false);
            Assert.Equal(30, saved.GetInt("ClothEffectLevel", "EffectLevel", 0));
        }
    }
}
