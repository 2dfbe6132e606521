using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Visitor;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Scene
{
    public class SceneWindowTests : WindowTestBase
    {
        // A guide goes back to the world with the settings window's guide tab as its second
        // window; a kick's tip comes with the back data.
        [Fact]
        public void BackToTheWorldOpensTheSecondWindowWithItsDataAndShowsTheTip()
        {
            BackToWorldData data = new BackToWorldData();
            data.m_strTips = "RoomKick_HostKick";
            data.m_SecondFlagToWorld = new GuideSwitchInfo(UIFlag.ui_allgamesetting, SettingType.Guide);
            IEnumerator itor = SceneSwitchMgr.SwitchToScence(new WorldSceneSwitch(UIFlag.ui_world, data));
            while (itor.MoveNext())
            {
                Frame();
            }
            Assert.True(UIMgr.IsUIShowing(UIFlag.ui_world));
            Assert.Equal(SettingType.Guide, ((AllSettingUI_Control)UIMgr.GetUIWnd(UIFlag.ui_allgamesetting)).CurrentType);
            Assert.Single(TestWindows.Boxes);
        }

        // An account bound while the role was made leaves its tourist reward for later; back in
        // the world, with no guide blocking and no extra resources to ask for, it is asked for.
        [Fact]
        public void BackToTheWorldAsksForTheTouristRewardLeftForLater()
        {
            VisitorRewardData.NeedShowReward = true;
            MainLogic.FirstEnterWorld = false;
            CommonLogicData.MainPlayer = new GameObject("main").AddComponent<NewPlayer>();
            CommonLogicData.MainPlayer.RoleAttr = new PlayerAttr();
            UnityEngine.Object.DontDestroyOnLoad(CommonLogicData.MainPlayer.gameObject);
            try
            {
                IEnumerator itor = SceneSwitchMgr.SwitchToScence(new WorldSceneSwitch(UIFlag.ui_world, new BackToWorldData()));
                while (itor.MoveNext())
                {
                    Frame();
                }
                Request(GameMsgType.MSG_C2S_EnterZone);
                Request(GameMsgType.MSG_C2S_RequestTouristReward);
            }
            finally
            {
                VisitorRewardData.NeedShowReward = false;
                UnityEngine.Object.DestroyImmediate(CommonLogicData.MainPlayer.gameObject);
                CommonLogicData.MainPlayer = null;
            }
        }
    }
}
