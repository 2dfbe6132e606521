using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.LWStar;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.LWStar
{
    public class LWStarWindowTests : WindowTestBase
    {
        // The PK stage's switch shows the switching window, which the stage reports each round's
        // loading to, with the PK window.
        [Fact]
        public void ThePKSwitchShowsTheSwitchingWindowWithThePKWindow()
        {
            Steps.Ticking(new LWStarPKSceneSwitch().PrepareUIAndData());
            Assert.True(UIMgr.IsUIShowing(UIFlag.ui_lwstarpk));
            CatWalkSwitching_Control.SetSwitchingProgress(50);
            Assert.Equal("50%", Part<UILabel>(UIFlag.ui_catwalkswitching, "m_txtProgress").text);
        }

        // The clothes pick for an LW star show holds the LW star's part, made from its prefab.
        [Fact]
        public void TheLWStarShowsClothesPickHoldsTheLWStarsPart()
        {
            CommonLogicData.MainPlayer = PlayerManager.CreateLogic(new BriefAttr() { m_nRoleID = 1001, m_strRoleName = "Tester" });
            try
            {
                LWStarItemBagPickOtherData show = new LWStarItemBagPickOtherData { m_nSession = 1, m_listTitles = new List<string> { "Party" }, m_DefaultShow = new Dictionary<ItemCloth_Type, uint>() };
                UIMgr.ShowUISync(UIFlag.ui_itembagpick, new ItemBagPickParam { m_UIFrom = UIFlag.ui_lwstar, m_OtherData = show });
                Assert.NotNull(Part<Transform>(UIFlag.ui_itembagpick, "m_Other[0]/m_TransParent").GetComponentInChildren<UILWStar_ItemBagPick>());
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
            }
        }

        // A PK round on the stage: its walkers walk the walk's four parts, and the round's result,
        // hidden until then, shows once they are over.
        [Fact]
        public void APKRoundsWalkEndsOnTheRoundsResult()
        {
            LWStarPromoteData.InitTShowRoundData(new LWStarPVPPlayerInfo { m_nRoleId = 1001, m_strRoleName = "Tester" }, new LWStarPVPPlayerInfo { m_nRoleId = 9, m_strRoleName = "Lin" });
            IEnumerator itor = SceneSwitchMgr.SwitchToScence(new LWStarPKSceneSwitch());
            while (itor.MoveNext())
            {
                Frame();
            }
            try
            {
                LogicNet.Deliver(GameMsgType.MSG_S2C_LWStar_TShowSingleResult, LogicNet.Body(b => { b.PutInt(1); b.PutUInt(1001); }, LogicNet.Zeros(20),
                    b => { b.PutInt(2); b.PutUInt(9); }, LogicNet.Zeros(20)));
                GameObject round = Part<Transform>(UIFlag.ui_lwstarpk, "mPromotePKRound").gameObject;
                for (int i = 0; i < 40; i++)
                {
                    Engine.Tick(0.5f);
                    Assert.Equal(LWStarPromoteData.MovePart == 4, round.activeSelf);
                }
                Assert.True(round.activeSelf);
            }
            finally
            {
                CSceneBehaviour.Current.GetComponent<LWStarPKScene>().OnReleaseScene();
                Object.DestroyImmediate(CSceneBehaviour.Current.gameObject);
                LWStarPromoteData.ReleaseData();
            }
        }
    }
}
