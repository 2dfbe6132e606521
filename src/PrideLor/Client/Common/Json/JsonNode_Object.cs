/*
 * Parses a JSON object from the shared scan state: Scan expects the cursor on '{' and stops just
 * past '}'. Each key is read by JsonNode_ValueString from its opening quote. The scan then skips
 * to the next ':' and parses the value with JsonNode_Array.ScanValue. Commas, whitespace and any
 * stray character outside a quoted key are skipped.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Common.Json
{
    /// <summary>
    /// A JSON object: its members by key. A repeated key keeps the last value.
    /// </summary>
    public class JsonNode_Object : IJsonNode
    {
        private Dictionary<string, IJsonNode> m_Dict = new Dictionary<string, IJsonNode>();

        /// <summary>
        /// Null for a key the object does not have.
        /// </summary>
        public IJsonNode this[string key]
        {
            get
            {
                IJsonNode node = null;
                m_Dict.TryGetValue(key, out node);
                return node;
            }
        }

        public bool ContainsKey(string key)
        {
            return m_Dict.ContainsKey(key);
        }

        public void Scan(Json.ScanObj scan)
        {
            // Clears earlier members so a node can be scanned again without mixing in old keys.
            m_Dict.Clear();
            ++scan.seed;
            while (scan.seed < scan.json.Length)
            {
                char c = scan.json[scan.seed];
                if (c == '}')
                {
                    ++scan.seed;
                    return;
                }
                if (c != '"')
                {
                    ++scan.seed;
                    continue;
                }
                JsonNode_ValueString key = new JsonNode_ValueString();
                key.Scan(scan);
                // Anything between the closing quote and ':' is skipped.
                while (scan.seed < scan.json.Length && scan.json[scan.seed] != ':')
                {
                    ++scan.seed;
                }
                // When no ':' was found, this moves the cursor past the end: ScanValue then
                // returns null and the outer loop ends.
                ++scan.seed;
                IJsonNode value = JsonNode_Array.ScanValue(scan);
                // A key whose value never arrives before the text ends is not stored.
                if (value != null)
                {
                    m_Dict[key.value] = value;
                }
            }
        }
    }
}
