/*
 * Drives the child logic and child shop data directly, without windows. One test feeds a home-info
 * message and then two rename results through a registered observer, and checks that the stored
 * name changes only on a result of zero. The other lists two child goods, then refreshes with one
 * of them, and checks which good stays under the all-goods key. Each test resets the static data
 * it filled before its last assertion, so a failing assertion still leaves nothing behind.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Child;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Child
{
    public class ChildTests
    {
        /// <summary>
        /// Builds a rename result body: the result byte, child id 7 (the id of the child in the
        /// home info), then the new name.
        /// </summary>
        private static NetWriteBuffer Rename(byte result, string name)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte(result);
            body.PutUInt(7);
            body.PutString(name);
            return body;
        }

        [Fact]
        public void HomeChildIsRenamedOnlyWhenTheServerAccepts()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ChildLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            // Home info with one child of id 7 named Ann, the id Rename targets; the remaining
            // fields are zeros, a false flag and counts that close the body.
            NetWriteBuffer home = new NetWriteBuffer();
            home.PutUShort(1);
            home.PutUInt(1);
            home.PutUInt(7);
            home.PutUInt(0);
            home.PutString("Ann");
            home.PutBool(false);
            home.PutUShort(1);
            home.PutUInt(0);
            home.PutUShort(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetHomeInfoRes, home);
            // A result of 1 must leave the name as Ann, and the later result of 0 must apply Bea.
            LogicNet.Deliver(GameMsgType.MSG_S2C_ChangeChildNameRes, Rename(1, "Bea"));
            Assert.Equal("Ann", ChildData.GetAttrByIndex(0).StrChildName);
            LogicNet.Deliver(GameMsgType.MSG_S2C_ChangeChildNameRes, Rename(0, "Bea"));
            observer.Disable();
            Assert.Equal("Bea", ChildData.GetAttrByIndex(0).StrChildName);
            // Resets the static home info so the renamed child does not reach other tests.
            ChildData.SerializeHomeInfo(null);
        }

        [Fact]
        public void AGoodTakenOffSaleLeavesTheOtherChildGoodsListed()
        {
            foreach (uint id in new uint[] { 960011, 960012 })
            {
                StaticData.ItemDataMgr.AddItemInfo(new CItemInfo { m_nType = id, m_strName = "Child" + id,
                    m_anType = new byte[] { (byte)ItemClass_Type.ItemClassType_Equip, (byte)ItemEquip_Type.ItemEquipType_Child, (byte)ChildItemType.ItemType_Suit } });
            }
            // Both goods start with state 1. The second refresh carries only 960011 with the
            // default state, and 960012 is expected to be the single good left under the all-goods
            // key.
            ChildShopData.RefreshChildMallGoodsInfo(new List<MallGood> { new MallGood { m_nType = 960011, m_nState = 1 }, new MallGood { m_nType = 960012, m_nState = 1 } });
            ChildShopData.RefreshChildMallGoodsInfo(new List<MallGood> { new MallGood { m_nType = 960011 } });
            // The list is copied before DestroyData, so the assertion reads a snapshot rather than
            // data the cleanup has removed.
            List<MallGood> all = new List<MallGood>(ChildShopData.DataByGoodsTypeDic[new ChildShopItemDataKey((byte)GoodsType.ChildAll, 0)]);
            ChildShopData.DestroyData();
            Assert.Equal(960012u, Assert.Single(all).m_nType);
        }
    }
}
