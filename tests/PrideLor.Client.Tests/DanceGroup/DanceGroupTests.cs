/*
 * Feeds hand-built server messages to the dance group logics and checks the static data classes
 * they fill: the group shop, the player's own group, the fairyland ranking, the BigMama activity
 * and the ceremony config, plus the record page filter. Each body is written with NetWriteBuffer
 * in the exact field order its decoder reads and delivered through LogicNet while a NetMsgObserver
 * with that logic registered is enabled. Because the data is static and shared, most tests clear
 * it again at the end.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.DanceGroup
{
    public class DanceGroupTests
    {
        /// <summary>
        /// Writes one shop entry in decoder order; only the index and the totalCount field vary
        /// between calls, all other fields are fixed, so entries differ by those two alone.
        /// </summary>
        private static void PutShopEntry(NetWriteBuffer body, uint index, int totalCount)
        {
            body.PutUInt(index);
            body.PutUInt(90001);
            body.PutUShort(1);
            body.PutInt(-1);
            body.PutUShort(0);
            body.PutBool(false);
            body.PutByte(0);
            body.PutUInt(0);
            body.PutUInt(20);
            body.PutByte(1);
            body.PutInt(totalCount);
            body.PutInt(0);
            body.PutUInt(0);
            body.PutUInt(0);
        }

        [Fact]
        public void ShopListArrivesAndAnExchangeCountsAgainstItsLimit()
        {
            NetMsgObserver observer = new NetMsgObserver();
            DanceGroupShopLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer list = new NetWriteBuffer();
            // List header: a leading byte 0 and an entry count of 2, which must match the entries
            // that follow.
            list.PutByte(0);
            list.PutUShort(2);
            PutShopEntry(list, 7, 1);
            PutShopEntry(list, 8, 3);
            LogicNet.Deliver(GameMsgType.MSG_S2C_DanceGroupShopGetInfoResult, list);
            Assert.True(DanceGroupShopData.HasInitData);
            // Entries 7 (totalCount 1) and 8 (totalCount 3) differ only in index and totalCount,
            // and GetExchangListBytePage(5, 1) returns just 8.
            Assert.Equal(new uint[] { 8 }, DanceGroupShopData.GetExchangListBytePage(5, 1).ConvertAll(x => x.m_nIndex).ToArray());
            NetWriteBuffer exchanged = new NetWriteBuffer();
            exchanged.PutByte(0);
            exchanged.PutUInt(7);
            // The exchange result is a leading byte and the exchanged index, 7.
            LogicNet.Deliver(GameMsgType.MSG_S2C_DanceGroupShopExchangeResult, exchanged);
            observer.Disable();
            // The list keeps the order of the shop message, so slot 0 is entry 7 and only it is
            // marked as had.
            Assert.True(DanceGroupShopData.m_ListExchangeInfo[0].AlreadyHave);
            Assert.False(DanceGroupShopData.m_ListExchangeInfo[1].AlreadyHave);
            DanceGroupShopData.ClearData();
            Assert.False(DanceGroupShopData.HasInitData);
        }

        [Fact]
        public void MyGroupReplyFillsTheGroupAndLeavingClearsIt()
        {
            // The group-info body is long and positional: fixed leading fields, the group name
            // Stars, profile and notice, five position titles, one member record whose id 1 and
            // name Lead come back from GetMemberNameById, and a final uint 300 read back as
            // m_nCurrentPowerValue; one extra or missing field shifts everything after it and
            // decodeMessage or the asserts fail.
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(2);
            body.PutUInt(55);
            body.PutString("Stars");
            body.PutUInt(1);
            body.PutString("Lead");
            for (int i = 0; i < 4; i++)
            {
                body.PutUShort(1);
            }
            for (int i = 0; i < 7; i++)
            {
                body.PutUInt(0);
            }
            body.PutString("profile");
            body.PutString("notice");
            body.PutUInt(0);
            body.PutBool(true);
            body.PutUInt(604800);
            body.PutUInt(86400);
            // GetPositionTitle(4) returns t5, the fifth, so positions count from zero.
            string[] titles = { "t1", "t2", "t3", "t4", "t5" };
            foreach (string title in titles)
            {
                body.PutString(title);
            }
            body.PutUInt(30);
            body.PutInt(0);
            body.PutUShort(0);
            body.PutUShort(1);
            body.PutByte(4);
            body.PutUInt(1);
            body.PutString("Lead");
            body.PutByte(1);
            body.PutUShort(10);
            body.PutByte(0);
            body.PutUInt(5);
            body.PutUInt(9);
            body.PutUInt(0);
            body.PutBool(false);
            body.PutUShort(0);
            body.PutByte(0);
            body.PutUShort(1);
            body.PutUShort(2);
            body.PutUInt(300);
            GameMsg_S2C_DanceGroupInfo msg = new GameMsg_S2C_DanceGroupInfo();
            // Decoded directly instead of delivered, then handed to SerializeMyDanceGroup, so no
            // observer is needed here.
            Assert.True(msg.decodeMessage(new NetReadBuffer(body.ToArray())));
            MyDanceGroupData.SerializeMyDanceGroup(msg);
            Assert.True(MyDanceGroupData.HasDanceGroup);
            Assert.Equal(1, MyDanceGroupData.LoadOverMyDanceInfo);
            Assert.Equal("Lead", MyDanceGroupData.GetMemberNameById(1));
            Assert.Equal("t5", MyDanceGroupData.GetPositionTitle(4));
            Assert.Equal(300u, MyDanceGroupData.m_activityInfo.m_nCurrentPowerValue);
            // RemoveGroupInfo resets the group flag, the member count and the load flag together.
            MyDanceGroupData.RemoveGroupInfo();
            Assert.False(MyDanceGroupData.HasDanceGroup);
            Assert.Equal(0, MyDanceGroupData.GetMemberCount());
            Assert.Equal(0, MyDanceGroupData.LoadOverMyDanceInfo);
        }

        [Fact]
        public void FairyRankingRuleAndWaitingRewardAreKept()
        {
            NetMsgObserver observer = new NetMsgObserver();
            DanceGroupFairyLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            // The rank config body is a single string, which TryGetRankRule later passes to its
            // callback.
            body.PutString("top 10 win");
            LogicNet.Deliver(GameMsgType.MSG_S2C_FAIRYLAND_RANK_CONFIG, body);
            NetWriteBuffer reward = new NetWriteBuffer();
            // A true bool in the rank check sets m_HasLastReward.
            reward.PutBool(true);
            LogicNet.Deliver(GameMsgType.MSG_S2C_FAIRYLAND_CHECKISINRANK, reward);
            observer.Disable();
            Assert.True(DanceGroupFairyData.m_HasLastReward);
            string shown = null;
            DanceGroupFairyData.TryGetRankRule(rule => shown = rule);
            Assert.Equal("top 10 win", shown);
            DanceGroupFairyData.ClearAllData();
        }

        [Fact]
        public void BigMamaBeatenStateCarriesTheWinner()
        {
            NetMsgObserver observer = new NetMsgObserver();
            DanceGroupBigMamaLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            // Byte 2 comes back as the activity state, Ann as the role name and the last byte 1 as
            // the reward state; the byte 1 before the name isn't asserted.
            body.PutByte(2);
            body.PutByte(1);
            body.PutString("Ann");
            body.PutByte(1);
            LogicNet.Deliver(GameMsgType.MSG_S2C_SyncBigMamaConfig, body);
            observer.Disable();
            Assert.Equal(2, DanceGroupBigMamaData.m_nCurActivityState);
            Assert.Equal("Ann", DanceGroupBigMamaData.m_strRoleName);
            Assert.Equal(1, DanceGroupBigMamaData.m_nRewardState);
            DanceGroupBigMamaData.ClearBigMamaInfo();
        }

        [Fact]
        public void CeremonyConfigIsKept()
        {
            NetMsgObserver observer = new NetMsgObserver();
            DancegroupCeremonyLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            // Of these fields only three are asserted: the first int, 3, as the free ceremony
            // count, and the last two, 10 and 60, as the praise money count and cooldown.
            body.PutInt(3);
            body.PutByte(1);
            body.PutInt(100);
            body.PutInt(5);
            body.PutByte(2);
            body.PutInt(10);
            body.PutInt(60);
            LogicNet.Deliver(GameMsgType.MSG_S2C_SyncCeremonyConfig, body);
            observer.Disable();
            Assert.Equal(3, DanceGroupCeremonyData.m_nFreeCeremonyCount);
            Assert.Equal(10, DanceGroupCeremonyData.m_nPraiseMoneyCount);
            Assert.Equal(60, DanceGroupCeremonyData.m_nPraiseCDTime);
        }

        [Fact]
        public void RecordPageShowsThatDaysRecordsNewestFirst()
        {
            List<DanceGroupRecordInfo> records = new List<DanceGroupRecordInfo>
            {
                new DanceGroupRecordInfo { m_strContent = "a", m_nDay = 1, m_nRecordTime = 10 },
                new DanceGroupRecordInfo { m_strContent = "b", m_nDay = 2, m_nRecordTime = 20 },
                new DanceGroupRecordInfo { m_strContent = "c", m_nDay = 1, m_nRecordTime = 30 },
            };
            // a and c share day 1 and b is day 2; the today page returns c (time 30) before a
            // (time 10), dropping b.
            List<DanceGroupRecordInfo> today = MyDanceGroupUI_Record.GetPageRecords(records, RecordPageType.RecordPageType_Tod);
            Assert.Equal(new[] { "c", "a" }, today.ConvertAll(x => x.m_strContent).ToArray());
        }
    }
}
