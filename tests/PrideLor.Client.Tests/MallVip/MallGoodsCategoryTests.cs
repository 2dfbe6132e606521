using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using Xunit;

namespace PrideLor.Client.Tests.MallVip
{
    public class MallGoodsCategoryTests
    {
        private static MallGood Decode(byte discount, byte hot, byte precious)
        {
            NetWriteBuffer DataOut = new NetWriteBuffer();
            DataOut.PutUInt(1001);
            DataOut.PutByte(1);
            for (int i = 0; i < 5; i++) DataOut.PutUInt(100);
            DataOut.PutByte(discount);
            DataOut.PutByte(0); DataOut.PutByte(0); DataOut.PutByte(0);
            DataOut.PutByte(hot);
            DataOut.PutByte(0); DataOut.PutByte(0); DataOut.PutByte(0);
            DataOut.PutByte(precious);
            DataOut.PutBool(true);
            for (int i = 0; i < 7; i++) DataOut.PutUInt(0);
            DataOut.PutByte(1);
            MallGood good = new MallGood();
            Assert.True(good.doDecode(new NetReadBuffer(DataOut.ToArray())));
            return good;
        }

        [Fact]
        public void DiscountedHotGoodIsListedUnderHotAndRebateButPreciousOnlyUnderPrecious()
        {
            Assert.Equal(new List<GoodsType> { GoodsType.HOT, GoodsType.REBATE },
                GoodsCategory.GetGoodsTypeList(Decode(80, 1, 0)));
            Assert.Equal(new List<GoodsType> { GoodsType.PRECIOUS },
                GoodsCategory.GetGoodsTypeList(Decode(80, 1, 1)));
        }
    }
}
