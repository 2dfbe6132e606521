using System.Collections;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Static facade over one AssetLoader for the textures of the extra resources (posters,
    /// backgrounds, photos), as IconLoader is for icons. A texture that could not be had is null.
    /// </summary>
    public class ExtraLoader
    {
        private static AssetLoader s_ExtraLoader = new AssetLoader(typeof(Texture));

        public static void InitExtraLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string assetNetDir)
        {
            s_ExtraLoader.InitLoader("ExtraLoader", assetWWWDir, assetDir, inAssetWWWDir, inAssetDir, assetNetDir, "." + AssetBundleType.Texture.ToString().ToLower());
        }

        public static Texture GetExtraTexture(string textureName)
        {
            return s_ExtraLoader.GetMainAsset(textureName) as Texture;
        }

        public static void LoadExtraTextureAsync(string textureName, Callback<string> callBack)
        {
            s_ExtraLoader.LoadAssetAsync(textureName, false, callBack, false);
        }

        public static IEnumerator LoadExtraTextureSync(string textureName)
        {
            return s_ExtraLoader.LoadAssetSync(textureName);
        }

        public static void ReleaseExtraTexture(string textureName)
        {
            ReleaseExtraTexture(textureName, null);
        }

        public static void ReleaseExtraTexture(string textureName, Callback<string> callBack)
        {
            s_ExtraLoader.ReleaseAsset(textureName, callBack, true);
        }
    }
}
