/*
 * Offers a static entry point to one lazily created AssetLoader for GameObject effects stored with
 * the ".pre" extension. InitEffectLoader must configure its directories first. Effects are then
 * loaded by name, either with a callback or by stepping the returned iterator, read with
 * GetEffectSource, and released by name. On iOS, each read of an effect also unloads that effect's
 * asset bundle.
 */
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Loader
{
    public class EffectLoader
    {
        private AssetLoader m_EffectLoader = new AssetLoader(typeof(GameObject));

        static EffectLoader s_EffectLoader = null;

        /// <summary>
        /// Names the effect that LoadDefaultEffectAsysnc preloads and DefaultFootEffect reads.
        /// </summary>
        static string DefaultFootEffectName { get { return "foot00"; } }

        static EffectLoader effectloader
        {
            get
            {
                if (s_EffectLoader == null)
                {
                    s_EffectLoader = new EffectLoader();
                }
                return s_EffectLoader;
            }
        }

        public static void InitEffectLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string netAssetDir)
        {
            // InitLoader takes each WWW directory before its file-system counterpart, the reverse
            // of this method's parameter order.
            effectloader.m_EffectLoader.InitLoader("EffectLoader", assetWWWDir, assetDir, inAssetWWWDir, inAssetDir, netAssetDir, ".pre");
        }

        /// <summary>
        /// Preloads the default foot effect by stepping the same iterator that LoadEffectSync uses,
        /// inside the caller's coroutine.
        /// </summary>
        public static IEnumerator LoadDefaultEffectAsysnc()
        {
            IEnumerator itor = LoadEffectSync(DefaultFootEffectName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static void LoadEffectAsync(string strEffectName, Callback<string> callBack)
        {
            effectloader.LoadEffectResAsync(strEffectName, callBack);
        }

        public static IEnumerator LoadEffectSync(string strEffectName)
        {
            IEnumerator itor = effectloader.LoadEffectResSync(strEffectName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static GameObject DefaultFootEffect
        {
            get
            {
                return GetEffectSource(DefaultFootEffectName);
            }
        }

        public static void ReleaseEffect(string strEffectName, Callback<string> callBack)
        {
            effectloader.ReleaseEffectAsset(strEffectName, callBack);
        }

        public static GameObject GetEffectSource(string effectName)
        {
            return effectloader.GetEffectAsset(effectName);
        }

        private void LoadEffectResAsync(string strEffectName, Callback<string> callBack)
        {
            m_EffectLoader.LoadAssetAsync(strEffectName, false, callBack, false);
        }

        private IEnumerator LoadEffectResSync(string strEffectName)
        {
            IEnumerator itor = m_EffectLoader.LoadAssetSync(strEffectName, false, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        private void ReleaseEffectAsset(string strEffectName, Callback<string> callBack)
        {
            m_EffectLoader.ReleaseAsset(strEffectName, callBack);
        }

        private GameObject GetEffectAsset(string effectName)
        {
            // The loader was created for GameObject assets, so the main asset is cast directly.
            GameObject effectObj = (GameObject)m_EffectLoader.GetMainAsset(effectName);
            if (CommonValue.PhoneOS == Phone_OS.Ios)
            {
                // The effect object is read before the bundle is unloaded, and on iOS this happens
                // on every read of the source.
                m_EffectLoader.UnloadAssetBundle(effectName);
            }
            return effectObj;
        }
    }
}
