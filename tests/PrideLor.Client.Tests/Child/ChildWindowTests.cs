using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Child;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Child
{
    public class ChildWindowTests : WindowTestBase
    {
        private static void Good(NetWriteBuffer b, uint id)
        {
            b.PutUInt(id);
            b.PutByte((byte)Pay_Type.MB);
            LogicNet.Zeros(20)(b);
            b.PutByte(100);
            LogicNet.Zeros(6)(b);
            b.PutByte(1);
            LogicNet.Zeros(30)(b);
            b.PutByte(1);
        }

        [Fact]
        public void TheChildShopListsTheChildGoodsOfTheAnswerToItsRequest()
        {
            foreach (uint id in new uint[] { 960001, 960002 })
            {
                StaticData.ItemDataMgr.AddItemInfo(new CItemInfo
                {
                    m_nType = id,
                    m_strName = "Child" + id,
                    m_SexNeed = Sex_Type.Male,
                    m_anType = new byte[] { (byte)ItemClass_Type.ItemClassType_Equip, (byte)ItemEquip_Type.ItemEquipType_Child, (byte)ChildItemType.ItemType_Suit },
                });
            }
            Reply(GameMsgType.MSG_S2C_GetHomeInfoRes, b => b.PutUShort(1), b => b.PutUInt(1001), b => b.PutUInt(7001), b => b.PutUInt(0),
                b => b.PutString("Kid"), b => b.PutBool(true), b => b.PutUShort(1), LogicNet.Zeros(6));
            UIMgr.ShowUISync(UIFlag.ui_childhome, null);
            Frame();
            Tap(UIFlag.ui_childhome, "", "OnClickChildShop");
            Assert.Equal((byte)5, Request(GameMsgType.MSG_C2S_MALL_GETGOODS).GetByte());
            Reply(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, b => b.PutByte(5), b => b.PutUShort(2), b => Good(b, 960001), b => Good(b, 960002));
            Frame();
            int rows = TestWindows.TickUntilShown(UIFlag.ui_childshop).GetComponentsInChildren<ChildShopItem>().Length;
            ChildShopData.DestroyData();
            ChildData.SerializeHomeInfo(null);
            Assert.Equal(2, rows);
        }
    }
}
