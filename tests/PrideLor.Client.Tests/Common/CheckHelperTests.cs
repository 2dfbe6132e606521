using System.Collections.Generic;
using Xunit;

namespace PrideLor.Client.Tests.Common
{
    public class CheckHelperTests
    {
        // The check-all state follows the shown list: it turns on when the last shown item is
        // checked, off when one is unchecked, and checks kept over a new list count against it.
        [Fact]
        public void CheckAllFollowsTheShownList()
        {
            List<bool> changes = new List<bool>();
            CheckHelper<int> helper = new CheckHelper<int>();
            helper.RegestAllCheckChange(b => changes.Add(b));
            helper.ShowList = new List<int> { 1, 2 };
            helper.SetChecked(new List<int> { 1, 2 }, true);
            helper.SetChecked(2, false);
            helper.SetChecked(2, true);
            helper.ShowList = new List<int> { 2, 3 };

            Assert.Equal(new[] { true, false, true, false }, changes.ToArray());
            Assert.Equal(2, helper.CheckedCount);
        }
    }
}
