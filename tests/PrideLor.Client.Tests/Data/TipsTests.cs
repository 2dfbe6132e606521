using System.Text;
using PrideLor.Client.Data.Tips;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Data
{
    public class TipsTests
    {
        // The tips table: "{1}" takes an argument, "{#n}" is a line break, a missing key gives the key
        // and its arguments, and a number in place of a key stays as it is.
        [Fact]
        public void TipsLoaderFillsSystemTips()
        {
            new SystemTipsLoader().LoadDataFromBuffer(Encoding.UTF8.GetBytes("LoaderTest_Page = Page {1}/{2}{#n}end\r\n"));

            Assert.Equal("Page 2/5\nend", SystemTips.GetTipsContent("LoaderTest_Page", "", 2, 5));
            Assert.Equal("LoaderTest_Missing", SystemTips.GetTipsContent("LoaderTest_Missing"));
            Assert.Equal("LoaderTest_Missing  2 5", SystemTips.GetTipsContent("LoaderTest_Missing", "", 2, 5));
            Assert.Equal("5", SystemTips.GetTipsContent("5", 5));
        }

        // The shipped tips table, read through TxtLoader from assets/, gives the start its version line.
        [Fact]
        public void ShippedTipsTableLoads()
        {
            string dir = Application.streamingAssetsPath + "/StaticData/";
            var itor = new SystemTipsLoader().Load(dir, dir, dir, dir, "", "systemtips.txt");
            while (itor.MoveNext())
            {
            }

            Assert.Equal("1.0.3", SystemTips.GetTipsContent("GameVersion", string.Empty, "1.0.3"));
        }
    }
}
