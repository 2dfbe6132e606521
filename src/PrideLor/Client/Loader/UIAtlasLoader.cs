using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Static facade over one AssetLoader for the UI atlases: a screen loads an atlas by name,
    /// takes it once loaded, and releases it when done; ReleaseAllAtlas releases every one still
    /// loaded.
    /// </summary>
    public class UIAtlasLoader
    {
        private static AssetLoader s_AtlasLoader = new AssetLoader();
        private static List<string> s_Loaded = new List<string>();

        public static UIAtlas GetUIAtlas(string atlasName)
        {
            return s_AtlasLoader.GetMainAsset(atlasName) as UIAtlas;
        }

        public static IEnumerator LoadUIAtlasAsync(string atlasName)
        {
            s_Loaded.Add(atlasName);
            IEnumerator itor = s_AtlasLoader.LoadAssetSync(atlasName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static void ReleaseUIAtlas(string atlasName)
        {
            if (s_Loaded.Remove(atlasName))
            {
                s_AtlasLoader.ReleaseAsset(atlasName, null);
            }
        }

        public static void ReleaseAllAtlas()
        {
            while (s_Loaded.Count > 0)
            {
                ReleaseUIAtlas(s_Loaded[0]);
            }
        }
    }
}
