using System;
using PrideLor.Client.Common;
using Xunit;

namespace PrideLor.Client.Tests.Common
{
    public class CommonFuncTests
    {
        // Server times are Unix seconds shown in local time (mail dates, mall and activity countdowns):
        // a time goes there and back unchanged, and its local day start plus the seconds into the day
        // give it back (the star mentor box refresh slots rest on that split).
        [Fact]
        public void UnixTimesRoundTripThroughLocalTime()
        {
            uint serverTime = 1700000000;
            DateTime local = CommonFunc.GetDateTimeByUnsignedInt32From1970(serverTime);

            Assert.Equal(new DateTime(2023, 11, 14, 22, 13, 20, DateTimeKind.Utc), local.ToUniversalTime());
            Assert.Equal(serverTime, CommonFunc.ConvertDateTimeToSecond(local));

            uint date, second;
            CommonFunc.ParseUnixToDateWithSecond(serverTime, out date, out second);
            Assert.Equal(local.Date, CommonFunc.GetDateTimeByUnsignedInt32From1970(date));
            Assert.Equal(serverTime, date + second);
        }
    }
}
