/*
 * Feeds hand-built server replies to the activity logic and checks the reward state they leave in
 * the static AllActivityData. Each test registers the logic's handlers on a fresh NetMsgObserver
 * and enables it around its deliveries. Each test first gives the activity it targets a new info
 * object with the entries it needs. After the checks it puts a new empty object back, so later
 * tests do not start from the state it left.
 */
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Activity
{
    public class ActivityTests
    {
        [Fact]
        public void OnlineRewardMarksTheTakenEntryAndMovesToTheNext()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ActivityLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            AllActivityData.m_OnLineTimeInfo = new OnLineTimeRewardInfo();
            AllActivityData.m_OnLineTimeInfo.m_OnLineTimeList.Add(new OnLineTimeItem { m_nIndex = 1 });
            AllActivityData.m_OnLineTimeInfo.m_OnLineTimeList.Add(new OnLineTimeItem { m_nIndex = 2 });
            // The first ushort (1) is the entry just taken and the second (2) the next one, so
            // entry 1 is marked, entry 2 stays open and m_CurIndex becomes 2. The trailing uint
            // 300 is only written, and CanGetReward must be false right after the claim.
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(1);
            body.PutUShort(2);
            body.PutUInt(300);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetOnlineRewardSuc, body);
            observer.Disable();
            OnLineTimeRewardInfo info = AllActivityData.m_OnLineTimeInfo;
            Assert.True(info.m_OnLineTimeList[0].m_bAlreadyGet);
            Assert.False(info.m_OnLineTimeList[1].m_bAlreadyGet);
            Assert.Equal(2, info.m_CurIndex);
            Assert.True(info.m_ActivityOpen);
            Assert.False(info.CanGetReward());
            AllActivityData.m_OnLineTimeInfo = new OnLineTimeRewardInfo();
        }

        [Fact]
        public void RechargeSpendRewardStaysOpenOnError()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ActivityLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            AllActivityData.m_ExpenseAndRechargeDay = new ExpenseAndRechargeDay();
            AllActivityData.m_ExpenseAndRechargeDay.m_ListRewardElem.Add(new ExpenseAndRechargeInfo { m_nIndex = 3 });
            // A result of 4 after index 3 must leave the entry untaken. The same index with a
            // result of 0 below is what marks it.
            NetWriteBuffer failed = new NetWriteBuffer();
            failed.PutInt(3);
            failed.PutInt(4);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetDailyRechargeSpendRewardResult, failed);
            Assert.False(AllActivityData.m_ExpenseAndRechargeDay.m_ListRewardElem[0].m_bAlreadyGet);
            NetWriteBuffer taken = new NetWriteBuffer();
            taken.PutInt(3);
            taken.PutInt(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetDailyRechargeSpendRewardResult, taken);
            observer.Disable();
            Assert.True(AllActivityData.m_ExpenseAndRechargeDay.m_ListRewardElem[0].m_bAlreadyGet);
            AllActivityData.m_ExpenseAndRechargeDay = new ExpenseAndRechargeDay();
        }

        [Fact]
        public void ATakenTierIsMarkedTakenAndAnExchangeTakesItsCost()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ActivityLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            AllActivityData.m_ChargeRewardInfo = new ChargeRewardActivityInfo();
            AllActivityData.m_ChargeRewardInfo.m_ListRewardInfo.Add(new ChargeRewardInfo { m_nIndex = 1 });
            AllActivityData.m_ChargeRewardInfo.m_ListRewardInfo.Add(new ChargeRewardInfo { m_nIndex = 2 });
            AllActivityData.m_ItemRewardInfo = new ItemRewardActivityInfo { m_CoinCount = 5 };
            AllActivityData.m_ItemRewardInfo.m_ListRewardInfo.Add(new ItemRewardInfo { m_nIndex = 1, m_nTarget = 3 });
            // Tier byte 2 must mark only the second tier, not the first. The exchange of item 1,
            // whose target is 3, takes its cost from the 5 coins, leaving 5 - 3 = 2.
            NetWriteBuffer second = new NetWriteBuffer();
            second.PutByte(2);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc, second);
            NetWriteBuffer first = new NetWriteBuffer();
            first.PutByte(1);
            LogicNet.Deliver(GameMsgType.MSG_S2C_ExchangeItemSuc, first);
            observer.Disable();
            Assert.False(AllActivityData.m_ChargeRewardInfo.m_ListRewardInfo[0].m_bAlreadyGet);
            Assert.True(AllActivityData.m_ChargeRewardInfo.m_ListRewardInfo[1].m_bAlreadyGet);
            Assert.Equal(2, AllActivityData.m_ItemRewardInfo.m_CoinCount);
            AllActivityData.m_ChargeRewardInfo = new ChargeRewardActivityInfo();
            AllActivityData.m_ItemRewardInfo = new ItemRewardActivityInfo();
        }
    }
}
