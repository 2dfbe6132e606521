using System.Collections.Generic;
using System.Text;

namespace PrideLor.Client.Data.AndroidAssetConfig
{
    /// <summary>
    /// The list of files the Android package carries (androidasset.bytes: one path a line), read
    /// at start. No list (null bytes, as where the package has none) leaves it empty.
    /// </summary>
    public class AndroidAssetConfig
    {
        private static HashSet<string> s_AssetSet = new HashSet<string>();

        public static void Load(byte[] bytes)
        {
            s_AssetSet.Clear();
            if (bytes == null)
            {
                return;
            }
            foreach (string line in Encoding.UTF8.GetString(bytes).Split('\n'))
            {
                string path = line.Trim();
                if (path.Length > 0)
                {
                    s_AssetSet.Add(path);
                }
            }
        }
    }
}
