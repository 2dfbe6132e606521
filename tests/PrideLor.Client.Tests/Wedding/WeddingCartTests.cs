using System.Collections.Generic;
using Xunit;

namespace PrideLor.Client.Tests.Wedding
{
    public class WeddingCartTests
    {
        // A dress in the wedding cart offers first the first maturity it has a price for, and
        // knows when no price follows a given one.
        [Fact]
        public void CartRowStartsAtTheFirstPricedMaturity()
        {
            WeddingCartInfo row = new WeddingCartInfo { m_nCost = new List<int> { 0, 0, 5, 0 } };
            Assert.Equal(2, row.GetDefaultCostIndex);
            Assert.False(row.NextIsAllEmpty(1));
            Assert.True(row.NextIsAllEmpty(3));
            Assert.Equal(0, new WeddingCartInfo().GetDefaultCostIndex);
        }
    }
}
