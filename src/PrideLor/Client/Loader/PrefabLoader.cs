/*
 * Static wrapper over one shared AssetLoader. LoadPrefabSync drives that loader's coroutine one
 * frame per step. After it ends, GetPrefab returns the main asset and ReleasePrefab releases it.
 */
using System.Collections;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Static front over one AssetLoader for the prefabs of loading screens, curtains and titles.
    /// </summary>
    public class PrefabLoader
    {
        private static AssetLoader s_PrefabLoader = new AssetLoader();

        public static IEnumerator LoadPrefabSync(string strPrefabName, bool bDependency)
        {
            // Nothing loads until the caller iterates this coroutine.
            IEnumerator itor = s_PrefabLoader.LoadAssetSync(strPrefabName, bDependency, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static Object GetPrefab(string strPrefabName)
        {
            return s_PrefabLoader.GetMainAsset(strPrefabName);
        }

        public static void ReleasePrefab(string strPrefabName)
        {
            s_PrefabLoader.ReleaseAsset(strPrefabName, null);
        }
    }
}
