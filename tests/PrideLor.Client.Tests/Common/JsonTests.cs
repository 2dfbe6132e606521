using PrideLor.Client.Common.Json;
using Xunit;

namespace PrideLor.Client.Tests.Common
{
    public class JsonTests
    {
        // The login screen reads its server list this way: an object of arrays of objects of strings.
        [Fact]
        public void ServerListParses()
        {
            JsonNode_Object json = Json.Parse(" {\"servers\": [{\"id\":\"1\", \"ip\":\"127.0.0.1\"}, {\"id\":\"2\"}], \"count\": 12 }") as JsonNode_Object;

            JsonNode_Array servers = json["servers"] as JsonNode_Array;
            Assert.Equal(2, servers.Count);
            Assert.Equal("127.0.0.1", (string)((servers[0] as JsonNode_Object)["ip"] as JsonNode_ValueString));
            // A numeric string converts through AsInt, so the id "2" reads as 2.
            Assert.Equal(2, ((servers[1] as JsonNode_Object)["id"] as JsonNode_ValueString).AsInt());
            Assert.Equal(12, (int)(json["count"] as JsonNode_ValueNumber));
            // A key that was never written reports false from ContainsKey.
            Assert.False(json.ContainsKey("upload"));
        }

        [Fact]
        public void EscapesInAStringDecode()
        {
            JsonNode_Object json = Json.Parse("{\"t\":\"a\\nb\\u00e9\"}") as JsonNode_Object;
            Assert.Equal("a\nb\u00e9", (string)(json["t"] as JsonNode_ValueString));
        }
    }
}
