using System.Collections;
using System.Linq;
using PrideLor.Client.Logic.Activeness;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.Experience;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.MonthCard;
using PrideLor.Client.Logic.OneYuan;
using PrideLor.Client.Logic.ThemeCheck;
using PrideLor.Client.Network;
using PrideLor.Client.Network.OneYuan;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.LogicTests1
{
    public class FeatureLogicTests
    {
        [Fact]
        public void MallRenewResultShowsItsTipsKeyInABox()
        {
            NetMsgObserver observer = new NetMsgObserver();
            MallLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            ICollection boxes = TestWindows.Boxes;
            int before = boxes.Count;
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte(0);
            body.PutString("Mall_Renew_Key");
            LogicNet.Deliver(GameMsgType.MSG_S2C_MALL_RENEWRESULT, body);
            observer.Disable();
            Assert.Equal(before + 1, boxes.Count);
            object box = boxes.Cast<object>().Last();
            Assert.Equal("Mall_Renew_Key", box.GetType().GetField("m_strContent").GetValue(box));
            boxes.GetType().GetMethod("Clear").Invoke(boxes, null);
        }

        [Fact]
        public void ClothEffectSyncReplacesTheThemeCheckSuits()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ClothEffectLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(1);
            body.PutUInt(42);
            body.PutUShort(0);
            body.PutUInt(0);
            body.PutUInt(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_SyncClothEffectTransformInfo, body);
            observer.Disable();
            Assert.Equal(42u, Assert.Single(ThemeCheckBase.SuitList).m_ClothEffectTransformID);
            ThemeCheckBase.SuitList = null;
        }

        [Fact]
        public void MonthCardRewardsTakenMarksTheGift()
        {
            NetMsgObserver observer = new NetMsgObserver();
            MonthCardLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte(1);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetMonthCardRewardsSuc, body);
            observer.Disable();
            Assert.Equal(1, MonthCardData.m_GetGift);
            MonthCardData.m_GetGift = 0;
        }

        [Fact]
        public void ActivenessDataReplyStoresTheActiveness()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ActivenessLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(30);
            body.PutUShort(0);
            body.PutInt(120);
            body.PutUShort(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetActivenessDataRes, body);
            observer.Disable();
            Assert.Equal(30, ActivenessData.DayActiveness);
            Assert.Equal(120, ActivenessData.WeekActiveness);
            ActivenessData.ClearActivenessCache();
        }

        [Fact]
        public void ExperienceCardNotifyStoresTheCardAndCountdown()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ExperienceLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(1);
            body.PutUInt(7001);
            body.PutUShort(2);
            body.PutUInt(60);
            LogicNet.Deliver(GameMsgType.MSG_S2C_ExperienceCardInfoNotify, body);
            observer.Disable();
            Assert.True(ExperienceData.m_ExperienceCardInfo.HasUsedItem(7001));
            Assert.Equal(2, ExperienceData.m_ExperienceCardInfo.m_HasUsedTime);
            Assert.Equal(60f, ExperienceData.m_fCountDownTime);
            ExperienceData.ClearData();
        }

        [Fact]
        public void LanternCrystalOfferStoresTheVipTradeCounts()
        {
            NetMsgObserver observer = new NetMsgObserver();
            LanternLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(0);
            body.PutUInt(5);
            body.PutUInt(2);
            body.PutByte(3);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult, body);
            observer.Disable();
            Assert.Equal(5u, LanternData.m_CrystalTradeVipMaxCount);
            Assert.Equal(2u, LanternData.m_CrystalTradeVipCurCount);
            Assert.Equal(3, LanternData.m_CrystallTradeMoneyType);
            LanternData.m_CrystalTradeVipMaxCount = 0;
            LanternData.m_CrystalTradeVipCurCount = 0;
            LanternData.m_CrystallTradeMoneyType = 0;
        }

        [Fact]
        public void OneYuanStatusSetsTheOfferType()
        {
            NetMsgObserver observer = new NetMsgObserver();
            OneYuanPurchaseLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte((byte)EUnitaryType.eUnitaryType_Three);
            LogicNet.Deliver(GameMsgType.MSG_S2C_UnitaryBuyStatus, body);
            observer.Disable();
            Assert.Equal(EUnitaryType.eUnitaryType_Three, OneYuanData.OneYuanType);
            OneYuanData.OneYuanType = EUnitaryType.eUnitaryType_None;
        }
    }
}
