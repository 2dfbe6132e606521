using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// The resource versions: those of the client's copies and those the resource server lists,
    /// each config a text of "name=version" lines. A resource needs an update when downloads are
    /// open and the server versions checked so far (CheckResVersion) list another version than the
    /// client has: the server's version list comes first, so the configs it lists download before
    /// the versions are ready. With downloads closed there is no server side to wait for: the
    /// client's copies are the versions.
    /// </summary>
    public class WWWDownLoaderConfig
    {
        public static bool IsDownLoadOpen = false;

        public static bool HasParseClientConfig = false;

        public static bool HasParseServerConfig = false;

        public static bool AndroidAssetConfigLoadEnd = false;

        private static Dictionary<string, string> s_ClientVersions = new Dictionary<string, string>();
        private static Dictionary<string, string> s_ServerVersions = new Dictionary<string, string>();
        private static HashSet<string> s_NeedUpdate = new HashSet<string>();

        public static bool IsVersionConfigInfoReady
        {
            get { return !IsDownLoadOpen || (HasParseClientConfig && HasParseServerConfig); }
        }

        public static void ParseClientResourcesConfig(string dir, string name)
        {
            string path = dir + name;
            if (File.Exists(path))
            {
                Parse(File.ReadAllText(path, Encoding.UTF8), s_ClientVersions);
            }
        }

        public static void ParseServerResourcesConfig(string name, string data)
        {
            Parse(data, s_ServerVersions);
        }

        /// <summary>
        /// Marks every resource whose server version differs from the client's.
        /// </summary>
        public static void CheckResVersion()
        {
            s_NeedUpdate.Clear();
            foreach (KeyValuePair<string, string> pair in s_ServerVersions)
            {
                string version = null;
                if (!s_ClientVersions.TryGetValue(pair.Key, out version) || version != pair.Value)
                {
                    s_NeedUpdate.Add(pair.Key);
                }
            }
        }

        public static bool CheckResNeedUpdate(string name)
        {
            return IsDownLoadOpen && s_NeedUpdate.Contains(name);
        }

        private static void Parse(string text, Dictionary<string, string> versions)
        {
            if (text == null)
            {
                return;
            }
            foreach (string line in text.Split('\n'))
            {
                int index = line.IndexOf('=');
                if (index > 0)
                {
                    versions[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
                }
            }
        }
    }
}
