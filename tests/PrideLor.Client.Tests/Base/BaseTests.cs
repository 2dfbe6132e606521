using System;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.AntiAddictionTip;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Base
{
    /// <summary>
    /// What the jobs rest on, through MainLogic as the start makes it: the wait UI, the login's
    /// way into the world, the mall goods.
    /// </summary>
    public class BaseTests
    {
        private static void AddCloth(uint id)
        {
            StaticData.ItemDataMgr.AddItemInfo(new CItemInfo
            {
                m_nType = id,
                m_anType = new byte[] { (byte)ItemClass_Type.ItemClassType_Equip, (byte)ItemEquip_Type.ItemEquipType_Cloth, (byte)ItemCloth_Type.ItemCloth_Type_Body },
            });
        }

        [Fact]
        public void AWaitEndsWhenItsReplyArrivesAndCallsItsCallbackWhenNoneComes()
        {
            MainLogicScope.With(() =>
            {
                int timeouts = 0;
                MsgSender.SendMsg<GameMsg_C2S_GetHomeInfo>(null, () => timeouts++, GameMsgType.MSG_S2C_GetHomeInfoRes);
                MainLogicScope.Run(1);
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetHomeInfoRes, LogicNet.Body(b => b.PutUShort(0)));
                MainLogicScope.Run(20);
                Assert.Equal(0, timeouts);

                MsgSender.SendMsg<GameMsg_C2S_GetHomeInfo>(null, () => timeouts++, GameMsgType.MSG_S2C_GetHomeInfoRes);
                MainLogicScope.Run(20);
                Assert.Equal(1, timeouts);
            });
        }

        [Fact]
        public void TheRoleEntersTheWorldOnceTheMallGoodsHaveCome()
        {
            MallGoodsData.DestroyData();
            MainLogicScope.With(() =>
            {
                LogicNet.Deliver(GameMsgType.MSG_ACCOUNT_LoginResult, LogicNet.Body(b => b.PutByte(0), b => b.PutString("")));
                LogicNet.Deliver(GameMsgType.MSG_S2C_CreateRoleSuc, LogicNet.EnterMessage(
                    ("MallDataMgr", new byte[4]),
                    ("VIP", new byte[18]),
                    ("playerInfo", LogicNet.Body(b => b.PutUShort(0), b => b.PutUInt(1001), b => b.PutString("Tester"), b => b.PutBool(true), b => b.PutByte(0), b => b.PutByte(0), b => b.PutBool(false), b => b.PutInt(0), b => b.PutString(""), b => b.PutUInt(0), b => b.PutUShort(0)).ToArray())));
                LogicNet.Deliver(GameMsgType.MSG_S2C_BlackList, LogicNet.Body(b => b.PutUShort(0)));
                LogicNet.Deliver(GameMsgType.MSG_S2C_DanceGroupInfo, LogicNet.Body(LogicNet.Zeros(97)));
                LogicNet.Deliver(GameMsgType.MSG_S2C_SerializeItemInfo, LogicNet.Body(b => b.PutBool(true), b => b.PutUShort(2), b => b.PutUShort(0)));
                LogicNet.Deliver(GameMsgType.MSG_S2C_GuideStepRes, LogicNet.Body(b => b.PutBool(true), b => b.PutByte(0), b => b.PutUShort(0)));
                MainLogicScope.Run(2);
                Assert.False(AntiAddictionData.HasEnterWorld);

                LogicNet.Deliver(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, LogicNet.MallGoods());
                MainLogicScope.Run(2);
                Assert.True(AntiAddictionData.HasEnterWorld);
            });
        }

        [Fact]
        public void BothGoodsOfTheMallGoodsReplyAreInTheMall()
        {
            AddCloth(910001);
            AddCloth(910002);
            MainLogicScope.With(() =>
            {
                LogicNet.Deliver(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, LogicNet.MallGoods(910001, 910002));
                Assert.True(MallGoodsData.IsGoodsLoaded);
                Assert.NotNull(MallGoodsData.GetMallGoods(910001));
                Assert.NotNull(MallGoodsData.GetMallGoods(910002));
            });
        }
    }
}
