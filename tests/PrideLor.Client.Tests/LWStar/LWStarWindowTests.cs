/*
 * Exercises the LW star windows and scenes through the helpers that WindowTestBase supplies, such
 * as Steps, Frame, Part, Tap, Request and Reply. Scene switches are driven by pumping
 * SwitchToScence's enumerator with one Frame per step. Server messages are then fed in through
 * LogicNet or Reply, and Engine is ticked to move timers along. Each test sets static state it
 * needs, such as LWStarPromoteData, CommonLogicData.MainPlayer or the current scene, and most undo
 * it in finally blocks so later tests start clean.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.LWStar;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.LWStar;
using PrideLor.Client.Network.Room;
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
            // The switch's preparation is an enumerator. It is run through Steps.Ticking so the
            // windows exist before the asserts.
            Steps.Ticking(new LWStarPKSceneSwitch().PrepareUIAndData());
            Assert.True(UIMgr.IsUIShowing(UIFlag.ui_lwstarpk));
            // Setting the progress on the switching control and reading back "50%" shows that the
            // switching window was loaded alongside ui_lwstarpk.
            CatWalkSwitching_Control.SetSwitchingProgress(50);
            Assert.Equal("50%", Part<UILabel>(UIFlag.ui_catwalkswitching, "m_txtProgress").text);
        }

        // The clothes pick for an LW star show holds the LW star's part, made from its prefab.
        [Fact]
        public void TheLWStarShowsClothesPickHoldsTheLWStarsPart()
        {
            // The main player is a static. It is set for this test only and cleared in finally so
            // it does not leak into other tests.
            CommonLogicData.MainPlayer = PlayerManager.CreateLogic(new BriefAttr() { m_nRoleID = 1001, m_strRoleName = "Tester" });
            try
            {
                LWStarItemBagPickOtherData show = new LWStarItemBagPickOtherData { m_nSession = 1, m_listTitles = new List<string> { "Party" }, m_DefaultShow = new Dictionary<ItemCloth_Type, uint>() };
                // The part is looked for under slot 0 of the pick window's other area,
                // m_Other[0]/m_TransParent.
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
            // Both sides of the round are set before the switch. Role ids 1001 and 9 match the ids
            // in the result message below.
            LWStarPromoteData.InitTShowRoundData(new LWStarPVPPlayerInfo { m_nRoleId = 1001, m_strRoleName = "Tester" }, new LWStarPVPPlayerInfo { m_nRoleId = 9, m_strRoleName = "Lin" });
            // Each MoveNext is followed by a Frame, so the scene loads with engine frames between
            // its steps.
            IEnumerator itor = SceneSwitchMgr.SwitchToScence(new LWStarPKSceneSwitch());
            while (itor.MoveNext())
            {
                Frame();
            }
            try
            {
                // Two entries, each an int (1, then 2) and a uint role id (1001, then 9). Each is
                // followed by 20 zero bytes for the rest of that side's record.
                LogicNet.Deliver(GameMsgType.MSG_S2C_LWStar_TShowSingleResult, LogicNet.Body(b => { b.PutInt(1); b.PutUInt(1001); }, LogicNet.Zeros(20),
                    b => { b.PutInt(2); b.PutUInt(9); }, LogicNet.Zeros(20)));
                GameObject round = Part<Transform>(UIFlag.ui_lwstarpk, "mPromotePKRound").gameObject;
                // 40 ticks of 0.5 s give 20 s of simulated time. On every tick the result panel
                // must be visible exactly when MovePart has reached 4, so it can neither show
                // early nor lag behind.
                for (int i = 0; i < 40; i++)
                {
                    Engine.Tick(0.5f);
                    Assert.Equal(LWStarPromoteData.MovePart == 4, round.activeSelf);
                }
                Assert.True(round.activeSelf);
            }
            finally
            {
                // The scene is released before its GameObject is destroyed. Then the promote data
                // is cleared.
                CSceneBehaviour.Current.GetComponent<LWStarPKScene>().OnReleaseScene();
                Object.DestroyImmediate(CSceneBehaviour.Current.gameObject);
                LWStarPromoteData.ReleaseData();
            }
        }

        // A show of several rounds (the shipped table's way to charm level 3): once its last
        // round's result has shown and gone, the show's end result shows, each side's wins.
        [Fact]
        public void AShowOfSeveralRoundsEndsOnItsEndResultAfterTheLastRound()
        {
            Steps.Ticking(ClientResourcesMgr.LoadRequiredResource());
            // The way comes from the shipped table, so the shipped resources are loaded first. The
            // NPC is then taken from the index that the way names.
            LWStarPromoteData.sCurPromoteWay = StaticData.LWStarDataMgr.GetPromoteWayByCharmLv(3);
            LWStarPromoteData.sCurrentNpc = StaticData.LWStarDataMgr.GetNPCData(LWStarPromoteData.sCurPromoteWay.NPCIndex);
            // The opponent's id uint.MaxValue is the same id that the photo replies below answer
            // for.
            LWStarPromoteData.InitTShowRoundData(new LWStarPVPPlayerInfo { m_nRoleId = 1001, m_strRoleName = "Tester" }, new LWStarPVPPlayerInfo { m_nRoleId = uint.MaxValue, m_strRoleName = "Lin" });
            IEnumerator itor = SceneSwitchMgr.SwitchToScence(new LWStarPKSceneSwitch());
            while (itor.MoveNext())
            {
                Frame();
            }
            try
            {
                Reply(GameMsgType.MSG_S2C_LWStar_TShowSingleResult, b => { b.PutInt(1); b.PutUInt(1001); }, LogicNet.Zeros(20), b => { b.PutInt(2); b.PutUInt(9); }, LogicNet.Zeros(20));
                // Each end entry is an int, a role id and an int count: 2 for the player and 0 for
                // id 9.
                Reply(GameMsgType.MSG_S2C_LWStar_TShowDanceEndResult, b => { b.PutInt(1); b.PutUInt(1001); b.PutInt(2); }, b => { b.PutInt(2); b.PutUInt(9); b.PutInt(0); });
                GameObject round = Part<Transform>(UIFlag.ui_lwstarpk, "mPromotePKRound").gameObject;
                GameObject end = Part<Transform>(UIFlag.ui_lwstarpk, "mPromotePKResult").gameObject;
                // Waits up to 60 ticks (30 s) for the last round's result. The loop stops as soon
                // as it shows.
                for (int i = 0; i < 60 && !round.activeSelf; i++)
                {
                    Engine.Tick(0.5f);
                }
                // While the round result shows, the end result must still be hidden.
                Assert.False(end.activeSelf);
                // Each side's photo waits for its role's photo info, then for its download.
                System.DateTime stop = System.DateTime.Now.AddSeconds(10);
                // Photo info is answered on every pass for both ids, so whenever a request comes
                // it gets a reply. The short sleep lets wall-clock time pass for the download,
                // under a real 10 s limit.
                while (!end.activeSelf && System.DateTime.Now < stop)
                {
                    Reply(GameMsgType.MSG_S2C_GetPhotoInfoRes, b => b.PutUInt(1001), LogicNet.Zeros(4));
                    Reply(GameMsgType.MSG_S2C_GetPhotoInfoRes, b => b.PutUInt(uint.MaxValue), LogicNet.Zeros(4));
                    Engine.Tick(0.5f);
                    System.Threading.Thread.Sleep(5);
                }
                // The round result is gone once the end result shows, and the player is on the
                // left side.
                Assert.False(round.activeSelf);
                Assert.True(end.activeSelf);
                Assert.Equal("Tester", Part<UILabel>(UIFlag.ui_lwstarpk, "mPromotePKResult/mLeftPKResult/mLblRoleName").text);
            }
            finally
            {
                CSceneBehaviour.Current.GetComponent<LWStarPKScene>().OnReleaseScene();
                Object.DestroyImmediate(CSceneBehaviour.Current.gameObject);
                LWStarPromoteData.ReleaseData();
                LWStarPromoteData.sCurrentNpc = null;
            }
        }

        // A trial danced by an avatar of the player's own (a way of promote type 2): the close of
        // its score leads back to the hall, and the trial's room is gone with its avatar, the
        // main player the player's own again.
        [Fact]
        public void ATrialsCloseLeavesNoRoomAndGivesTheMainPlayerBack()
        {
            // DontDestroyOnLoad keeps the player alive through the switch back to the hall, so it
            // can be compared later.
            PlayerBase me = PlayerManager.CreateLogic(new BriefAttr() { m_nRoleID = 1001, m_strRoleName = "Tester" });
            Object.DontDestroyOnLoad(me.gameObject);
            CommonLogicData.MainPlayer = me;
            // The property is set through reflection to false, the case where an avatar rather
            // than the main player dances.
            typeof(LWStarPromoteData).GetProperty("IsUsingMainPlayer").SetValue(null, false);
            LWStarPVERoomInfo trial = new LWStarPVERoomInfo { m_listDancer = new List<RoomPlayerInfo>() };
            trial.m_listDancer.Add(new RoomPlayerInfo { m_RoleId = 1001, m_RoleName = "Tester", m_nRoleType = (byte)RoleRoomType.Dancer });
            trial.m_listDancer.Add(new RoomPlayerInfo { m_RoleId = 9, m_RoleName = "Lin", m_nRoleType = (byte)RoleRoomType.Dancer, m_nRolePos = 1, m_bIsBoss = true });
            RoomData.SerializeLWStarPVERoom(trial, true);
            // Serializing the room replaces MainPlayer with the avatar. It is captured here so the
            // test can check it is destroyed; Unity's == null is true for a destroyed object.
            PlayerBase avatar = CommonLogicData.MainPlayer;
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_lwstarscore, null);
                Tap(UIFlag.ui_lwstarscore, "", "OnClickCloseBtn");
                Request(GameMsgType.MSG_C2S_LWStar_GetFameOfHallInfoReq);
                // An empty hall answer (count 0) is enough to let the switch to the hall go ahead.
                Reply(GameMsgType.MSG_S2C_LWStar_GetFameOfHallInfoRes, b => b.PutUShort(0));
                // Frames are pumped until the switch finishes. One more frame lets the hall window
                // show.
                while (SceneSwitchMgr.IsSwitch)
                {
                    Frame();
                }
                Frame();
                Assert.True(UIMgr.IsUIShowing(UIFlag.ui_lwstar));
                Assert.Equal(0u, RoomData.RoomID);
                Assert.Null(RoomData.GetRoomDancerById(9));
                Assert.Same(me, CommonLogicData.MainPlayer);
                Assert.True(avatar == null);
            }
            finally
            {
                // The hall scene is released before its object is destroyed. The model data and
                // the main player are cleared before the kept player object is destroyed.
                CSceneBehaviour.Current.GetComponent<LWStarHallScene>().OnReleaseScene();
                Object.DestroyImmediate(CSceneBehaviour.Current.gameObject);
                LWStarData.ClearModelData();
                CommonLogicData.MainPlayer = null;
                Object.DestroyImmediate(me.gameObject);
            }
        }

        // The close of a trial's score hides the score at once, not only once the hall's answer
        // has come.
        [Fact]
        public void ATrialsScoreCloseHidesTheScore()
        {
            UIMgr.ShowUISync(UIFlag.ui_lwstarscore, null);
            Tap(UIFlag.ui_lwstarscore, "", "OnClickCloseBtn");
            // No reply is given, so the asserted hiding cannot depend on the hall's answer.
            Request(GameMsgType.MSG_C2S_LWStar_GetFameOfHallInfoReq);
            Assert.False(UIMgr.IsUIShowing(UIFlag.ui_lwstarscore));
        }

        // An exam's row loads its teacher's head; hidden and given back to the list, it lets it go.
        [Fact]
        public void AnExamRowHiddenLetsItsTeachersHeadGo()
        {
            // The row is a bare component on a new GameObject; no list or prefab is needed for
            // Init.
            UILWStar_PromotionItem row = new GameObject("row").AddComponent<UILWStar_PromotionItem>();
            try
            {
                row.Init(0, new CPromoteExamInfo { NPCData = new CNPCData { NPCHead = "blesscard1" } }, null);
                // The head texture loads asynchronously, so the test waits up to 30 frames for it
                // under its head name.
                for (int i = 0; i < 30 && ExtraLoader.GetExtraTexture("blesscard1") == null; i++)
                {
                    Frame();
                }
                Assert.NotNull(ExtraLoader.GetExtraTexture("blesscard1"));
                // OnHideItem must release the texture at once; the next assert runs with no frame
                // in between.
                row.OnHideItem();
                Assert.Null(ExtraLoader.GetExtraTexture("blesscard1"));
            }
            finally
            {
                Object.DestroyImmediate(row.gameObject);
            }
        }
    }
}
