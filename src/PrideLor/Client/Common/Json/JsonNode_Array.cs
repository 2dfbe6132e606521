/*
 * Parses a JSON array from the shared scan state: Scan expects the cursor on '[' and leaves it
 * just past the matching ']'. Json.ScanFirst decides, from a value's first character, which node
 * type parses it. ScanValue is also used by JsonNode_Object for member values. If the text ends
 * before ']', the items read so far are kept.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Common.Json
{
    /// <summary>
    /// A JSON array: its items in order.
    /// </summary>
    public class JsonNode_Array : IJsonNode
    {
        private List<IJsonNode> m_List = new List<IJsonNode>();

        public int Count
        {
            get { return m_List.Count; }
        }

        public IJsonNode this[int index]
        {
            get { return m_List[index]; }
        }

        public void Scan(Json.ScanObj scan)
        {
            m_List.Clear();
            // Steps over the '[' the caller stopped on.
            ++scan.seed;
            while (scan.seed < scan.json.Length)
            {
                char c = scan.json[scan.seed];
                if (c == ']')
                {
                    ++scan.seed;
                    return;
                }
                // Commas, whitespace and any other character that cannot start a value are skipped
                // one at a time, so repeated commas add no empty items.
                if (c == ',' || Json.ScanFirst(c) == null)
                {
                    ++scan.seed;
                    continue;
                }
                // The value's own Scan moves the cursor past it, so the loop resumes after the
                // value.
                m_List.Add(ScanValue(scan));
            }
        }

        /// <summary>
        /// Skips whitespace and scans the value that starts there; null at the end of the text.
        /// </summary>
        internal static IJsonNode ScanValue(Json.ScanObj scan)
        {
            // The cursor advances one character at a time until ScanFirst recognizes the start of
            // a value; if the text runs out first, the cursor ends at the text's length.
            while (scan.seed < scan.json.Length)
            {
                IJsonNode node = Json.ScanFirst(scan.json[scan.seed]);
                if (node != null)
                {
                    node.Scan(scan);
                    return node;
                }
                ++scan.seed;
            }
            return null;
        }
    }
}
