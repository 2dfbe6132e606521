using System.Collections;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Static facade over two AssetLoaders for the windows: their prefabs and the textures they
    /// show. A window loads by name, takes the asset once loaded, and releases it when done.
    /// </summary>
    public class UIWndLoader
    {
        private static AssetLoader s_PrefabLoader = new AssetLoader();
        private static AssetLoader s_TextureLoader = new AssetLoader();

        public static IEnumerator LoadUIPrefabSync(string prefabName, bool isResident)
        {
            return s_PrefabLoader.LoadAssetSync(prefabName, false, isResident);
        }

        public static Object GetPrefab(string prefabName)
        {
            return s_PrefabLoader.GetMainAsset(prefabName);
        }

        public static void ReleasePrefab(string prefabName)
        {
            s_PrefabLoader.ReleaseAsset(prefabName, null);
        }

        public static IEnumerator LoadTexture(string textureName)
        {
            return s_TextureLoader.LoadAssetSync(textureName);
        }

        public static Texture GetTexture(string textureName)
        {
            return s_TextureLoader.GetMainAsset(textureName) as Texture;
        }

        public static void ReleaseTexture(string textureName)
        {
            s_TextureLoader.ReleaseAsset(textureName, null);
        }
    }
}
