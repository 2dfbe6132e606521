// Stand-in for the Unity engine: Resources and TextAsset. A load finds a file under
// assets/Resources/<path>.<any extension> and gives it as a TextAsset; anything else is the
// placeholder that Engine.PlaceholderMaker makes for the path (a prefab of blank objects), or null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_Bytes = bytes;
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(m_Bytes); }
        }
    }

    public sealed class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;

        public Object asset
        {
            get { return m_Asset; }
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Placeholders = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) ? LoadFile(path) : null;
            if (asset == null)
            {
                asset = Placeholder(path);
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        internal static Object Placeholder(string path)
        {
            Object asset;
            if (!s_Placeholders.TryGetValue(path, out asset) && Engine.PlaceholderMaker != null)
            {
                asset = Engine.PlaceholderMaker(path);
                GameObject prefab = asset as GameObject;
                if (prefab != null)
                {
                    prefab.MakeAsset();
                }
                s_Placeholders[path] = asset;
            }
            return asset;
        }

        private static TextAsset LoadFile(string path)
        {
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
            return files.Length == 0 ? null : new TextAsset(Path.GetFileName(full), File.ReadAllBytes(files[0]));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// Loads at once inside this call and hands back a request that already holds the asset,
        /// unlike Unity, which loads over later frames.
        /// </summary>
        public static ResourceRequest LoadAsync(string path)
        {
            ResourceRequest request = new ResourceRequest();
            request.m_Asset = Load(path);
            return request;
        }

        /// <summary>
        /// Unloads nothing and just returns a new AsyncOperation, unlike Unity, which frees assets
        /// that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }
}
