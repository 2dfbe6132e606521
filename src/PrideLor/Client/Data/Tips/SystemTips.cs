using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace PrideLor.Client.Data.Tips
{
    /// <summary>
    /// The tips table: "key=value" lines, read like the star-show rules. "{#n}" in a value is a
    /// line break, and "{0}", "{1}" ... take the arguments of GetTipsContent. A key missing from
    /// the table gives the key followed by its arguments, separated by spaces; a number that the code
    /// shows in place of a key (a price, a rank) shows as it is.
    /// </summary>
    public class SystemTips
    {
        private static Dictionary<string, string> s_Tips = new Dictionary<string, string>();

        /// <summary>
        /// Adds the lines of one table; the first value of a key is kept.
        /// </summary>
        public static void ParseTips(Stream tipsStream)
        {
            char[] cfilter1 = new char[] { ' ', '\t' };
            char[] cfilter2 = new char[] { ' ', '\r', '\n', '\t' };
            using (StreamReader sr = new StreamReader(tipsStream, Encoding.UTF8))
            {
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    int index = line.IndexOf('=');
                    if (index <= 0)
                        continue;
                    string key = line.Substring(0, index).TrimEnd(cfilter2).TrimStart(cfilter1);
                    string value = line.Substring(index + 1).TrimEnd(cfilter2).TrimStart(cfilter1);
                    if (key.Length > 0 && !s_Tips.ContainsKey(key))
                    {
                        s_Tips.Add(key, value.Replace("{#n}", "\n"));
                    }
                }
            }
        }

        public static string GetTipsContent(string key, params object[] args)
        {
            string content;
            if (key == null || !s_Tips.TryGetValue(key, out content))
                return args == null || args.Length == 0 || !key.Any(char.IsLetter) ? key : key + " " + string.Join(" ", args);
            if (args != null && args.Length > 0)
                return string.Format(content, args);
            return content;
        }
    }
}
