/*
 * Feeds the friend and friend-recommend logics with hand-built server messages and checks the
 * static data they fill. Covers circle config, friends, blacklist, applications, star degrees,
 * online info and the recommend cooldown. Each test registers a logic on a fresh observer, enables
 * it, delivers bodies through LogicNet.Deliver, and disables it before asserting. The static
 * caches are cleared at the end of most tests, because FriendData and the other data classes
 * outlive a single test. The last test drives the recommend window itself, reading its requests
 * and tips from a WindowServer.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Friend
{
    public class FriendTests
    {
        /// <summary>
        /// Returns an observer with the friend logic registered and already enabled. The caller
        /// must Disable it once its messages are delivered.
        /// </summary>
        private static NetMsgObserver FriendObserver()
        {
            NetMsgObserver observer = new NetMsgObserver();
            FriendLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            return observer;
        }

        [Fact]
        public void FriendCircleConfigNamesTheCallsAndTheirRelation()
        {
            NetMsgObserver observer = FriendObserver();
            // The body holds one relation, 4 "Family", listing the single call 7, followed by one
            // call entry: 7 "Sister", female. The test expects the unlisted call 8 to map to
            // relation 0.
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(1);
            body.PutUShort(4);
            body.PutString("Family");
            body.PutUShort(1);
            body.PutUShort(7);
            body.PutUShort(1);
            body.PutUShort(7);
            body.PutString("Sister");
            body.PutByte((byte)Sex_Type.Female);
            LogicNet.Deliver(GameMsgType.MSG_S2C_FriendCircleConfigInfo, body);
            observer.Disable();
            Assert.Equal("Sister", FriendCircleData.GetCallName(7));
            Assert.Equal(4, FriendCircleData.GetRelationByCall(7));
            Assert.Equal(Sex_Type.Female, FriendCircleData.GetSexByCall(7));
            Assert.Equal(0, FriendCircleData.GetRelationByCall(8));
            FriendCircleData.CleatData();
        }

        /// <summary>
        /// Builds one friend record: role id, name, an empty string, byte 1, then 10, 0 and 3,
        /// followed by fixed false and zero fields. The next test finds both friends under key 3 of
        /// m_FriendCallMap.
        /// </summary>
        private static NetWriteBuffer FriendBody(uint roleID, string name)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUInt(roleID);
            body.PutString(name);
            body.PutString(string.Empty);
            body.PutByte(1);
            foreach (ushort value in new ushort[] { 10, 0, 3 })
            {
                body.PutUShort(value);
            }
            body.PutBool(false);
            body.PutUShort(0);
            body.PutBool(false);
            foreach (ushort value in new ushort[] { 0, 0, 0, 0 })
            {
                body.PutUShort(value);
            }
            return body;
        }

        [Fact]
        public void FriendsComeAndGoAndABlackListedFriendLeavesTheFriends()
        {
            NetMsgObserver observer = FriendObserver();
            // Both friends are built with the same value 3, so entry 3 of the call map is expected
            // to list two.
            LogicNet.Deliver(GameMsgType.MSG_S2C_AcceptApplicationSuc, FriendBody(21, "Ann"));
            LogicNet.Deliver(GameMsgType.MSG_S2C_AcceptApplicationSuc, FriendBody(22, "Bo"));
            Assert.Equal("Ann", FriendData.GetFriendDisplayName(21, null));
            Assert.False(FriendData.IsFriendOnline(21));
            Assert.Equal(2, FriendData.m_FriendCallMap[3].Count);
            NetWriteBuffer removed = new NetWriteBuffer();
            removed.PutUInt(21);
            LogicNet.Deliver(GameMsgType.MSG_S2C_RemoveFriendSuc, removed);
            // Bo is the only friend still listed after Ann's removal. Blacklisting him is expected
            // to take him out of the friend list, leaving it empty.
            LogicNet.Deliver(GameMsgType.MSG_S2C_AddBlackListSuc, FriendBody(22, "Bo"));
            observer.Disable();
            Assert.Empty(FriendData.m_FriendList);
            Assert.True(FriendData.IsInBlackList(22));
            FriendData.ClearFriendCache();
        }

        [Fact]
        public void FriendApplicationGoesToTheMessageBoxUnlessBlackListed()
        {
            NetMsgObserver observer = FriendObserver();
            // Cy (31) is blacklisted first, so of the two applications only 32's is expected to
            // reach the message box, giving a new count of 1.
            LogicNet.Deliver(GameMsgType.MSG_S2C_AddBlackListSuc, FriendBody(31, "Cy"));
            foreach (uint roleID in new uint[] { 31, 32 })
            {
                NetWriteBuffer body = new NetWriteBuffer();
                body.PutUInt(roleID);
                body.PutString("Applicant");
                body.PutByte(2);
                body.PutBool(false);
                body.PutUShort(0);
                LogicNet.Deliver(GameMsgType.MSG_S2C_FriendApplication, body);
            }
            observer.Disable();
            Assert.Equal(1, MsgBoxData.NewCountAll);
            // Both caches are static; clearing them keeps this blacklist and message count out of
            // other tests.
            MsgBoxData.ClearMsgBoxCache();
            FriendData.ClearFriendCache();
        }

        [Fact]
        public void StarFriendDegreesCountFromOneAndInvitationsRunOut()
        {
            NetMsgObserver observer = FriendObserver();
            // Four uints come first, the second being 3, followed by a zero and two degree
            // entries. GetLeftLwStarNum(2) is expected to be 1 and GetLeftLwStarNum(5) to be 0, so
            // the count stops at zero instead of wrapping as a uint would.
            NetWriteBuffer body = new NetWriteBuffer();
            foreach (uint num in new uint[] { 0, 3, 0, 0 })
            {
                body.PutUInt(num);
            }
            body.PutUShort(0);
            body.PutUShort(2);
            // Degrees are numbered from 1 with effect star × 10, so degree 2 has 20; degrees 0 and
            // 3 are absent and yield null.
            for (ushort star = 1; star <= 2; star++)
            {
                body.PutUShort(star);
                body.PutUInt(star * 10u);
                body.PutString(string.Empty);
                body.PutUShort(0);
            }
            LogicNet.Deliver(GameMsgType.MSG_S2C_StarFriendConfig, body);
            observer.Disable();
            Assert.Null(FriendStarData.GetStarDegreeCondition(0));
            Assert.Equal(20u, FriendStarData.GetStarDegreeCondition(2).m_Effect);
            Assert.Null(FriendStarData.GetStarDegreeCondition(3));
            Assert.Equal(1u, FriendStarData.GetLeftLwStarNum(2));
            Assert.Equal(0u, FriendStarData.GetLeftLwStarNum(5));
        }

        // A friend starts offline; the server's online info puts a listed friend on its line and
        // adds no one who is not a friend.
        [Fact]
        public void TheOnlineInfoPutsAListedFriendOnItsLine()
        {
            NetMsgObserver observer = new NetMsgObserver();
            FriendLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            // Both friends are put straight into FriendData rather than through a message.
            FriendData.AddOrUpdateFriend(new FriendMsgInfo { m_nRoleID = 41, m_strName = "Ann" });
            FriendData.AddOrUpdateFriend(new FriendMsgInfo { m_nRoleID = 42, m_strName = "Bo" });
            NetWriteBuffer body = new NetWriteBuffer();
            // There are two entries: 41 is a listed friend and 99 is not. Each carries the int 3,
            // which the test reads back as the line.
            body.PutUShort(2);
            foreach (uint roleID in new uint[] { 41, 99 })
            {
                body.PutUInt(roleID);
                body.PutString("Ann");
                body.PutString(string.Empty);
                body.PutByte(2);
                body.PutUShort(10);
                body.PutInt(3);
                body.PutString("Line3");
                body.PutUInt(0);
                body.PutByte(0);
                foreach (ushort value in new ushort[] { 0, 0 })
                {
                    body.PutUShort(value);
                }
                body.PutBool(false);
                body.PutUShort(0);
                body.PutUInt(0);
                body.PutByte(0);
                body.PutBool(false);
                foreach (ushort value in new ushort[] { 0, 0, 0, 0 })
                {
                    body.PutUShort(value);
                }
            }
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetFriendOnlineInfoReuslt, body);
            observer.Disable();
            try
            {
                Assert.True(FriendData.GetFriend(41).IsOnLine);
                Assert.Equal(3, FriendData.GetFriend(41).Line);
                Assert.False(FriendData.GetFriend(42).IsOnLine);
                Assert.Null(FriendData.GetFriend(99));
            }
            finally
            {
                FriendData.ClearFriendCache();
            }
        }

        [Fact]
        public void BlackListArrivalIsWhatEnteringTheWorldWaitsFor()
        {
            NetMsgObserver observer = new NetMsgObserver();
            FriendLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            // Cleared first so an earlier test cannot have left the flag true; an empty black list
            // with count 0 is enough to set it.
            FriendData.ClearFriendCache();
            NetWriteBuffer empty = new NetWriteBuffer();
            empty.PutUShort(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_BlackList, empty);
            observer.Disable();
            Assert.True(FriendData.m_hasRecBlackData);
        }

        [Fact]
        public void RecommendedFriendsKeepTheirRefreshCooldown()
        {
            NetMsgObserver observer = new NetMsgObserver();
            FriendRecommendLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            // Result 0, a cooldown of 30 and 2 refresh chances, with no players listed.
            // UpdateCDTime(40) then runs 10 past the cooldown, and the test expects it to stop at
            // 0 rather than go negative.
            body.PutByte(0);
            body.PutFloat(30f);
            body.PutUShort(2);
            body.PutUShort(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetRecommendFriendsResult, body);
            observer.Disable();
            Assert.Equal(2, FriendRecommendData.m_nRefreshChance);
            FriendRecommendData.UpdateCDTime(40f);
            Assert.Equal(0f, FriendRecommendData.m_fRefreshCDTime);
        }

        [Fact]
        public void ShowingAsksForPlayersAndARefreshIsRefusedWhileItsCooldownRuns()
        {
            // Requests the window sends and tips it shows are read from this server within the
            // using block.
            using (WindowServer server = new WindowServer())
            {
                FriendUI_RecommendCtrl wnd = TestWindows.Show<FriendUI_RecommendCtrl>(UIFlag.ui_friendrecommend, null);
                Engine.Tick(0.01f);
                // Showing the window sends a recommend request whose first byte is 0; the refresh
                // at the end sends 1.
                Assert.Equal(0, server.Next(GameMsgType.MSG_C2S_GetRecommendFriends).GetByte());

                NetWriteBuffer body = new NetWriteBuffer();
                body.PutByte((byte)RecommendFriendsError.RecommendFriendsError_InCD);
                body.PutFloat(30f);
                body.PutUShort(2);
                body.PutUShort(0);
                // An InCD error result is expected to show the FriendRecommend_Error1 tip.
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetRecommendFriendsResult, body);
                Assert.Equal("FriendRecommend_Error1", server.Tip());

                // With a cooldown of 30 set, a refresh click only shows the InCD tip and sends
                // nothing. Once ClearFriendRecommendData resets the data, the same click sends the
                // request.
                FriendRecommendData.m_fRefreshCDTime = 30f;
                wnd.gameObject.SendMessage("OnClickRefreshBtn");
                Assert.Equal("FriendRecommend_InCD", server.Tip());
                Assert.True(server.Idle());
                FriendRecommendData.ClearFriendRecommendData();
                wnd.gameObject.SendMessage("OnClickRefreshBtn");
                Assert.Equal(1, server.Next(GameMsgType.MSG_C2S_GetRecommendFriends).GetByte());
            }
        }
    }
}
