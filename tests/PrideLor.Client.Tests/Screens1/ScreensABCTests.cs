using System.Collections.Generic;
using PrideLor.Client.Common.Json;
using Xunit;

namespace PrideLor.Client.Tests.Screens1
{
    public class ScreensABCTests
    {
        // The login server list: recommended (section 1) first, then hot (2), then the rest, each by
        // id from high to low; the first upload endpoint and the version are kept.
        [Fact]
        public void ServerListSortsRecommendedThenHotByIdDescending()
        {
            string json = "{\"servers\":[" +
                "{\"id\":\"1\",\"state\":\"0\",\"name\":\"a\",\"ip\":\"127.0.0.1\",\"str\":\"\",\"section\":\"0\"}," +
                "{\"id\":\"2\",\"state\":\"0\",\"name\":\"b\",\"ip\":\"127.0.0.1\",\"str\":\"\",\"section\":\"2\"}," +
                "{\"id\":\"3\",\"state\":\"0\",\"name\":\"c\",\"ip\":\"127.0.0.1\",\"str\":\"\",\"section\":\"1\"}," +
                "{\"id\":\"4\",\"state\":\"0\",\"name\":\"d\",\"ip\":\"127.0.0.1\",\"str\":\"\",\"section\":\"0\"}]," +
                "\"upload\":[{\"ip\":\"127.0.0.1\",\"port\":\"8080\"}],\"versioncode\":\"1.0.3\"}";
            CParserServerInfo parser = new CParserServerInfo();
            parser.Parse(Json.Parse(json) as JsonNode_Object);

            var list = parser.GetServerList();
            Assert.Equal(new[] { 3, 2, 4, 1 }, list.ConvertAll(s => s.m_ServerId).ToArray());
            Assert.Equal(8080, parser.UploadIPInfo.m_Port);
            Assert.Equal("1.0.3", parser.Version);
            Assert.Null(parser.GetServerInfoById(5));
        }

        // Audition arrows come from keypad digits: 2/4/6/8 plain, the corners super, anything else
        // none, and none is not a valid ball.
        [Fact]
        public void AuditionKeypadDigitsGiveBallTypes()
        {
            Assert.Equal(AuditionBallType.Up, CAuditionBallType.GetBallType(8));
            Assert.Equal(AuditionBallType.SuperLeft, CAuditionBallType.GetBallType(3));
            Assert.Equal(AuditionBallType.None, CAuditionBallType.GetBallType(5));
            Assert.False(CAuditionBallType.IsValid(CAuditionBallType.GetBallType(0)));
            Assert.True(CAuditionBallType.IsValid(AuditionBallType.SuperUp));
        }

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
