using Xunit;

namespace PrideLor.Client.Tests.Screens2
{
    public class GoodsPriceTests
    {
        // A discount is a percentage taken after multiplying, truncated; a gold price of
        // uint.MaxValue counts as no gold; a sum keeps the left side's rebate flag.
        [Fact]
        public void DiscountTruncatesAndMaxGoldCountsAsNone()
        {
            GoodsPrice price = new GoodsPrice(15, uint.MaxValue, 7, true).Multiply(3, (byte)90);
            Assert.Equal(40u, price.PriceM);
            Assert.Equal(0u, price.PriceG);
            Assert.Equal(18u, price.PriceMbind);

            GoodsPrice sum = price + new GoodsPrice(1, 2, 3);
            Assert.Equal(new uint[] { 41, 2, 21 }, new[] { sum.PriceM, sum.PriceG, sum.PriceMbind });
            Assert.True(sum.IsRebate);
        }
    }
}
