/*
 * Tests for the cat-walk show's windows. They set up their own test windows and logic instead of a
 * shared base. The constructor installs the test windows, registers a fresh UnityLogic, starts the
 * main coroutine and registers the cat-walk logic's handlers on an observer before enabling it.
 * Dispose undoes these steps and restores the UnityLogic that was registered before. Each test
 * writes a server message body field by field, in the order the handler reads it, and hands it to
 * LogicNet.Deliver. It then ticks the engine until the window shows and reads labels and parts by
 * path. Static values that a test changes, such as the group id and the phone OS callback, are
 * restored in its finally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.CatWalk
{
    public class CatWalkWindowTests : IDisposable
    {
        /// <summary>
        /// The cat-walk logic's messages are registered on this observer, which is enabled only
        /// from the constructor's end to Dispose.
        /// </summary>
        private NetMsgObserver m_Observer = new NetMsgObserver();

        /// <summary>
        /// Field initializers run before the constructor body, so this captures the logic that was
        /// registered before the test replaced it; Dispose puts it back.
        /// </summary>
        private IUnityLogic m_UnityLogic = CommonLogicData.UnityLogic;

        public CatWalkWindowTests()
        {
            // The windows, the logic and the coroutine are set up before the cat-walk logic is
            // created and its messages registered; the observer is enabled last.
            TestWindows.Install();
            CommonLogicData.RegisteredUnityLogic(new UnityLogic());
            MainCoroutine.InitMainCoroutine();
            CatWalkLogic.CreateLogic(m_Observer).RegistNetMessage();
            m_Observer.Enable();
        }

        /// <summary>
        /// Dispose runs the constructor's steps in reverse and also releases the cat-walk data a
        /// test left behind.
        /// </summary>
        public void Dispose()
        {
            m_Observer.Disable();
            CatWalkData.ReleaseCatWalkData();
            TestWindows.PutAway();
            CommonLogicData.RegisteredUnityLogic(m_UnityLogic);
        }

        // The stage's time left that the main window shows (mm:ss), counted on the local clock.
        private static int SecondsLeft(UIWnd main)
        {
            // For example, "01:25" gives 1 * 60 + 25 = 85 seconds.
            string[] time = TestWindows.Text(main, "m_LabelTime").Split(':');
            return int.Parse(time[0]) * 60 + int.Parse(time[1]);
        }

        private static List<string> Rows(UIWnd wnd, string grid = "m_Grid")
        {
            List<string> rows = new List<string>();
            // Enumerating a Transform walks its direct children, so each row gives the text of the
            // first UILabel under it.
            foreach (Transform row in TestWindows.Part(wnd, grid).transform)
            {
                rows.Add(row.GetComponentInChildren<UILabel>().text);
            }
            return rows;
        }

        // Entering the show switches to the backstage, whose main window shows the show's season,
        // period, title and sign-up costs, and the time left in the stage as the stage replies set it.
        [Fact]
        public void CatWalkEnterOpensTheMainWindowWithTheShowAndItsStageTime()
        {
            // The body starts with season 3 as a short, period 2 and the signing-up stage.
            NetWriteBuffer enter = new NetWriteBuffer();
            enter.PutShort(3);
            enter.PutByte(2);
            enter.PutByte((byte)ETShowStage.ETShowStage_SigningUp);
            enter.PutByte(0);
            enter.PutBool(false);
            enter.PutBool(false);
            enter.PutByte(0);
            // The two times, 1090 and 1000, are 90 seconds apart. Because the countdown runs on
            // the local clock, the check below allows 80 to 90.
            enter.PutUInt(1090);
            enter.PutUInt(1000);
            enter.PutUInt(10);
            enter.PutUInt(20);
            enter.PutUInt(30);
            // "Star" is the title shown on the main window.
            enter.PutString("Star");
            enter.PutByte(5);
            enter.PutInt(30);
            for (int i = 0; i < 5; i++)
            {
                enter.PutInt(1);
            }
            // The enter reply switches to the backstage, and the main window is ticked until it
            // shows.
            LogicNet.Deliver(GameMsgType.MSG_S2C_TShow_EnterRes, enter);
            UIWnd main = TestWindows.TickUntilShown(UIFlag.ui_catwalkmain);
            Assert.Equal("3", TestWindows.Text(main, "m_LabelSeason"));
            Assert.Equal("2", TestWindows.Text(main, "m_LabelPeriod"));
            Assert.Equal("Star", TestWindows.Text(main, "m_LabelTitle"));
            Assert.Equal("30", TestWindows.Text(main, "m_LabelSignUpRes[2]"));
            Assert.InRange(SecondsLeft(main), 80, 90);
            // The signed-up mark stays hidden because the body's sign-up flags are false.
            Assert.False(TestWindows.Part(main, "m_SignedUp").activeSelf);

            // The stage reply moves period 2 to preparing. Its times, 2030 and 2000, leave 30
            // seconds, so after one tick the window shows 20 to 30.
            NetWriteBuffer stage = new NetWriteBuffer();
            stage.PutByte(2);
            stage.PutByte((byte)ETShowStage.ETShowStage_Preparing);
            stage.PutUInt(2030);
            stage.PutUInt(2000);
            LogicNet.Deliver(GameMsgType.MSG_S2C_TShow_GetStageInfoRes, stage);
            Engine.Tick(0.033f);
            Assert.InRange(SecondsLeft(main), 20, 30);
        }

        // A cat-walk room's scene switch shows the room window as the cat-walk room, which lists
        // the back room's members by name.
        [Fact]
        public void TheCatWalkRoomSwitchShowsTheRoomWindowAsTheCatWalkRoom()
        {
            // The cat-walk flag is set only while the switch prepares, and the finally clears it
            // even if preparing throws.
            AmusementData.m_isCatWalk = true;
            try
            {
                IEnumerator prepare = new AmusementRoomSceneSwitch().PrepareUIAndData();
                // The switch's coroutine is stepped by hand, with one engine tick per step.
                while (prepare.MoveNext())
                {
                    Engine.Tick(0.033f);
                }
            }
            finally
            {
                AmusementData.m_isCatWalk = false;
            }
            Assert.True(((AmusementUI_Control)UIMgr.GetUIWnd(UIFlag.ui_catwalkroom)).IsCatWalk);
            // The cat-walk room is then the only window shown.
            Assert.Equal(new List<UIFlag> { UIFlag.ui_catwalkroom }, UIMgr.GetShowUIIDList());

            Engine.Tick(0.033f);
            // The members body is 7, a count of 2, and then each name preceded by its length as a
            // uint ("Ann" gives 3).
            NetWriteBuffer members = new NetWriteBuffer();
            members.PutUInt(7);
            members.PutUShort(2);
            foreach (string name in new[] { "Ann", "Bob" })
            {
                members.PutUInt((uint)name.Length);
                members.PutString(name);
            }
            LogicNet.Deliver(GameMsgType.MSG_S2C_TShowBackroom_GetListRes, members);
            UIWnd room = UIMgr.GetUIWnd(UIFlag.ui_catwalkroom);
            Assert.Equal(new List<string> { "Ann", "Bob" }, Rows(room, "m_CatWalkMemberList/m_Grid"));
        }

        // The top list lists the members in rank order with their additions; a player not ranked
        // sees the no-rank mark instead of a rank.
        [Fact]
        public void TopListShowsTheMembersInRankOrderAndTheNoRankMark()
        {
            // The top body is 0, a count of 2, and then each member's 7, name, 1 and the name's
            // length as a short.
            NetWriteBuffer top = new NetWriteBuffer();
            top.PutByte(0);
            top.PutUShort(2);
            foreach (string name in new[] { "Ann", "Bob" })
            {
                top.PutUInt(7);
                top.PutString(name);
                top.PutByte(1);
                top.PutShort((short)name.Length);
            }
            LogicNet.Deliver(GameMsgType.MSG_S2C_TShow_GetTopListRes, top);
            UIWnd rank = TestWindows.TickUntilShown(UIFlag.ui_catwalkamuserank);
            // Rank comes from list order, and the addition is the short sent: "Ann" has length 3,
            // which shows as "+3".
            Assert.Equal(new List<string> { "1  Ann  +3", "2  Bob  +3" }, Rows(rank));
            Assert.True(TestWindows.Part(rank, "m_NoRank").activeSelf);
            Assert.False(TestWindows.Part(rank, "m_LabelMyRank").activeSelf);
        }

        // The photo reply switches to the photo stage, whose window shows the fight's result and
        // its top dancers.
        [Fact]
        public void PhotoReplyShowsTheResultAndTheTopDancers()
        {
            // The leading true is the result that shows the win part and hides the lose part.
            NetWriteBuffer photo = new NetWriteBuffer();
            photo.PutBool(true);
            photo.PutUShort(2);
            foreach (string name in new[] { "Ann", "Bob" })
            {
                photo.PutUInt(7);
                photo.PutByte(0);
                photo.PutString(name);
                photo.PutUShort(0);
                photo.PutShort(0);
                photo.PutUShort(0);
            }
            // The count of 0 that closes the body follows the two dancers.
            photo.PutUShort(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_TShow_GetPhotoInfoRes, photo);
            UIWnd window = TestWindows.TickUntilShown(UIFlag.ui_catwalkphoto);
            Assert.True(TestWindows.Part(window, "m_Win").activeSelf);
            Assert.False(TestWindows.Part(window, "m_Lose").activeSelf);
            Assert.Equal(new List<string> { "Ann", "Bob" }, Rows(window));
        }

        // The names of the icons that the icon loader holds loaded.
        private static IEnumerable<string> HeldIcons()
        {
            // The chain of private fields runs from the static icon loader to its asset loader,
            // then to that loader's m_Assets dictionary, whose keys are returned.
            object icons = typeof(IconLoader).GetField("s_IconLoader", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            object loader = typeof(IconLoader).GetField("m_IconLoader", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(icons);
            return (IEnumerable<string>)((IDictionary)typeof(AssetLoader).GetField("m_Assets", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(loader)).Keys;
        }

        // The end's result, released as the player leaves, gives back both groups' badges.
        [Fact]
        public void ReleasingTheEndResultGivesBackItsBadges()
        {
            // The player's group 501 is side A with badge 93; side B is 502 with badge 94. Their
            // icons are named "t_tuan_" plus the badge.
            MyDanceGroupData.m_MyGroupId = 501;
            CatWalkBattleData.InitCatWalkRuntimePK(new GameMsg_S2C_TShow_StartFighting { m_nDanceGroupA = 501, m_nDanceGroupB = 502,
                m_nGroupABadge = 93, m_nGroupBBadge = 94, m_strDanceGroupNameA = "Stars", m_strDanceGroupNameB = "Moons" });
            GameObject go = Placeholder.SceneObject("EndResult", typeof(CatWalkPKUI_EndResult));
            CallbackReturn<Phone_OS> phoneOS = CommonValue.PhoneOSCB;
            // The phone OS callback is set to return the default value while the test runs, and
            // the finally puts the old one back.
            CommonValue.PhoneOSCB = () => default(Phone_OS);
            try
            {
                CatWalkPKUI_EndResult end = go.GetComponent<CatWalkPKUI_EndResult>();
                end.InitCurRoundResult();
                // One tick after the init lets the badge load, so that 93 is held before the
                // release.
                Engine.Tick(0.033f);
                Assert.Contains("t_tuan_93", HeldIcons());
                end.ReleaseCurRoundResult();
                Assert.DoesNotContain("t_tuan_93", HeldIcons());
                Assert.DoesNotContain("t_tuan_94", HeldIcons());
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(go);
                MyDanceGroupData.m_MyGroupId = 0;
                CommonValue.PhoneOSCB = phoneOS;
            }
        }

        // Half a second a frame, until it holds (at most 30 s).
        private static void TickUntil(Func<bool> done)
        {
            // At most 60 ticks of 0.5 s each, 30 s in all. The assert after the loop fails the
            // test if the condition never held.
            for (int i = 0; i < 60 && !done(); i++)
            {
                Engine.Tick(0.5f);
            }
            Assert.True(done());
        }

        // The fight's start switches to the PK stage, whose scene plays the round once the server
        // starts it: the round switch, after which a player who does not dance may praise; the
        // walk, after which the round's result shows; and, the fight over, the end's result with
        // the winner group marked and each group's wins.
        [Fact]
        public void APKRoundPlaysItsSwitchAndWalkThenShowsTheRoundAndTheEndResults()
        {
            MyDanceGroupData.m_MyGroupId = 501;
            CallbackReturn<Phone_OS> phoneOS = CommonValue.PhoneOSCB;
            CommonValue.PhoneOSCB = () => default(Phone_OS);
            try
            {
                // The fight's start names 501 and 502 as "Stars" and "Moons"; the PK window is
                // then ticked until it shows.
                LogicNet.Deliver(GameMsgType.MSG_S2C_TShow_StartFighting, LogicNet.Body(b => { b.PutByte(1); b.PutByte(3); b.PutUInt(501); b.PutUInt(502); },
                    LogicNet.Zeros(6), b => { b.PutString("Stars"); b.PutString("Moons"); b.PutUInt(100); b.PutUInt(10); b.PutUInt(5); }));
                UIWnd pk = TestWindows.TickUntilShown(UIFlag.ui_catwalkpk);
                // The fight data lists two dancers, Ann (1002) and Nina (2001), each written as an
                // id, a byte, a name and six zero bytes.
                NetWriteBuffer fight = LogicNet.Body(b => { b.PutBool(false); b.PutByte(1); b.PutUInt(501); b.PutUInt(502); b.PutUShort(0); });
                foreach ((uint id, string name) in new[] { (1002u, "Ann"), (2001u, "Nina") })
                {
                    fight.PutUInt(id);
                    fight.PutByte(0);
                    fight.PutString(name);
                    LogicNet.Zeros(6)(fight);
                }
                LogicNet.Zeros(4)(fight);
                LogicNet.Deliver(GameMsgType.MSG_S2C_TShow_RequestFightDataRes, fight);
                // Round 1 starts. The praise part stays hidden until the round switch has played.
                LogicNet.Deliver(GameMsgType.MSG_S2C_TShow_StartRoleRound, LogicNet.Body(b => b.PutByte(1)));
                GameObject praise = TestWindows.Part(pk, "m_PraiseUIControl/mPraiseParent");
                Assert.False(praise.activeSelf);
                TickUntil(() => praise.activeSelf);

                // In round 1, group 501 wins. Ann's last value, 200, is the round score shown on
                // the left.
                LogicNet.Deliver(GameMsgType.MSG_S2C_TShow_NotifyRoundScore, LogicNet.Body(b => { b.PutByte(1); b.PutUInt(501); },
                    b => { b.PutUInt(1002); b.PutUInt(60); b.PutUInt(20); b.PutUInt(200); }, b => { b.PutUInt(2001); b.PutUInt(40); b.PutUInt(0); b.PutUInt(150); }));
                // The end reply names 501 and 502 with win counts 1 and 0. The round result must
                // show before it does.
                LogicNet.Deliver(GameMsgType.MSG_S2C_TShow_EndFighting, LogicNet.Body(b => { b.PutUInt(501); b.PutUInt(502); b.PutByte(1); b.PutByte(0); }));
                GameObject round = TestWindows.Part(pk, "m_curRoundResult");
                GameObject end = TestWindows.Part(pk, "m_endResult");
                Assert.False(round.activeSelf);
                TickUntil(() => round.activeSelf);
                Assert.Equal("200", TestWindows.Text(pk, "m_curRoundResult/m_leftNode/m_txtRoundScore"));
                Assert.False(end.activeSelf);

                // Once the end's result shows, the round's result is hidden. The left part, group
                // 501, is marked the winner and its count reads "1".
                TickUntil(() => end.activeSelf);
                Assert.False(round.activeSelf);
                Assert.True(TestWindows.Part(pk, "m_panelScoreNode").GetComponent<UIPanel>().enabled);
                Assert.True(TestWindows.Part(pk, "m_endResult/m_leftPart/m_objWin").activeSelf);
                Assert.False(TestWindows.Part(pk, "m_endResult/m_rightPart/m_objWin").activeSelf);
                Assert.Equal("1", TestWindows.Text(pk, "m_endResult/m_leftPart/m_txtNumLabel/m_ArrayLabel[1]"));
            }
            finally
            {
                // The scene that the PK stage built is released and destroyed first, then the
                // battle data and the static values are reset.
                CSceneBehaviour.Current.GetComponent<CatWalkScene>().OnReleaseScene();
                UnityEngine.Object.DestroyImmediate(CSceneBehaviour.Current.gameObject);
                CatWalkBattleData.ReleaseCatWalkBattleData();
                MyDanceGroupData.m_MyGroupId = 0;
                CommonValue.PhoneOSCB = phoneOS;
            }
        }
    }
}
