/*
 * Exposes static texture-icon loading through one lazily created instance that owns an AssetLoader
 * set up for the texture bundle extension. Callers must call InitIconLoader first so the loader
 * knows its directories. After that, GetTexture, the async and coroutine loads, and ReleaseTexture
 * each forward to a private instance method that calls that same AssetLoader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;
namespace PrideLor.Client.Loader
{
    public class IconLoader
    {
        private AssetLoader m_IconLoader = new AssetLoader();
        public static void InitIconLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string assetNetDir)
        {
            // The extension comes from the enum name, so AssetBundleType.Texture becomes
            // ".texture".
            iconLoader.m_IconLoader.InitLoader("IconLoader", assetWWWDir, assetDir, inAssetWWWDir, inAssetDir, assetNetDir, "." + AssetBundleType.Texture.ToString().ToLower());
        }


        public static Texture GetTexture(string textureName)
        {
            return iconLoader.GetPosterTextureAsset(textureName);
        }

        public static void LoadTextureAsync(string textureName, Callback<string> callBack)
        {
            iconLoader.LoadTextureAssetAsync(textureName, callBack);
        }

        /// <summary>
        /// Drains the inner iterator one step per frame, yielding null each time, so values yielded
        /// by AssetLoader.LoadAssetSync never reach the caller's coroutine.
        /// </summary>
        public static IEnumerator LoadTextureSync(string textureName)
        {
            var itor = iconLoader.LoadTextureAssetSync(textureName);
            while (itor.MoveNext())
                yield return null;
        }
        public static void ReleaseTexture(string textureName, Callback<string> callBack)
        {
            iconLoader.ReleaseTextureAsset(textureName, callBack);
        }



        private static IconLoader s_IconLoader;
        /// <summary>
        /// Created on first access and reused afterwards, so every static entry point shares one
        /// AssetLoader and its state.
        /// </summary>
        private static IconLoader iconLoader
        {
            get
            {
                if (s_IconLoader == null)
                    s_IconLoader = new IconLoader();
                return s_IconLoader;
            }
        }
        private Texture GetPosterTextureAsset(string textureName)
        {
            Texture texture = (Texture)m_IconLoader.GetMainAsset(textureName);
            // On iOS the asset bundle is unloaded right after the main asset is read; the texture
            // reference is taken before that call.
            if (CommonValue.PhoneOS == Phone_OS.Ios)
            {
                m_IconLoader.UnloadAssetBundle(textureName);
            }
            return texture;
        }

        private void LoadTextureAssetAsync(string textureName, Callback<string> callBack)
        {
            m_IconLoader.LoadAssetAsync(textureName, false, callBack, false);
        }
        private IEnumerator LoadTextureAssetSync(string textureName)
        {
            var itor = LoadTextureAsset(textureName);
            while (itor.MoveNext())
                yield return null;
        }

        private IEnumerator LoadTextureAsset(string textureName)
        {
            var itor = m_IconLoader.LoadAssetSync(textureName);
            while (itor.MoveNext())
                yield return null;
        }
        private void ReleaseTextureAsset(string textureName, Callback<string> callBack)
        {
            m_IconLoader.ReleaseAsset(textureName, callBack, true);
        }
    }
}
