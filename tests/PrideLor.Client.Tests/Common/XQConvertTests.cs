using PrideLor.Client.Common;
using Xunit;

namespace PrideLor.Client.Tests.Common
{
    public class XQConvertTests
    {
        // The login screen keeps the remembered account as Encrypt's text and reads it back with Decrypt.
        [Fact]
        public void RememberedAccountSurvivesTheRoundTrip()
        {
            string stored = XQConvert.Encrypt("dancer01");

            Assert.NotEqual("dancer01", stored);
            Assert.Equal("dancer01", XQConvert.Decrypt(stored));
        }
    }
}
