using System.Globalization;

namespace PrideLor.Client.Common.Json
{
    /// <summary>
    /// A JSON number, and any other bare word (true, false, null), which reads as 0.
    /// </summary>
    public class JsonNode_ValueNumber : IJsonNode
    {
        public double value;

        public void Scan(Json.ScanObj scan)
        {
            int start = scan.seed;
            while (scan.seed < scan.json.Length && ",]} \t\r\n".IndexOf(scan.json[scan.seed]) < 0)
            {
                ++scan.seed;
            }
            double.TryParse(scan.json.Substring(start, scan.seed - start), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        public static explicit operator int(JsonNode_ValueNumber m)
        {
            return (int)m.value;
        }
    }
}
