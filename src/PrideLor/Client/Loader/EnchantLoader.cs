/*
 * Loads an enchantment effect and its dependencies in stages. InitLoader reads an
 * AssetBundleConfig for the named effect. Load then walks the config's dependency groups, loading
 * shaders through ShaderExtendLoader and other types through per-type AssetLoaders, and finally
 * loads the effect itself. Instances come from GetEnchantLoader and hold only the effect name and
 * config; the directories, per-type loaders and effect loader all live on a static singleton that
 * every instance shares. InitEnchantLoader must run first, and Release undoes Load with the
 * dependencies first and the effect last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Loader
{
    public class EnchantLoader
    {
        private static EnchantLoader s_EnchantLoader;

        /// <summary>
        /// Shared by all instances and re-pointed at the current effect's folder by every Load.
        /// </summary>
        private AssetLoader m_EffectLoader = new AssetLoader();
        private AssetBundleConfig m_ABConfig = new AssetBundleConfig();
        private string m_AssetName = string.Empty;
        private Dictionary<AssetBundleType, AssetLoader> m_AssetLoaderMap = new Dictionary<AssetBundleType, AssetLoader>();

        private static string mAssetWWWDir = string.Empty;
        private static string mAssetDir = string.Empty;
        private static string mInAssetWWWDir = string.Empty;
        private static string mInAssetDir = string.Empty;
        private static string mNetAssetDir = string.Empty;
        private static string mAssetChildDir = string.Empty;

        private static EnchantLoader enchantLoader
        {
            get
            {
                if (s_EnchantLoader == null)
                {
                    s_EnchantLoader = new EnchantLoader();
                }
                return s_EnchantLoader;
            }
        }

        public static void InitEnchantLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string netAssetDir, string childDir)
        {
            mAssetDir = assetDir;
            mAssetWWWDir = assetWWWDir;
            mInAssetDir = inAssetDir;
            mInAssetWWWDir = inAssetWWWDir;
            mNetAssetDir = netAssetDir;
            mAssetChildDir = childDir;
            // Creates one loader per bundle type from Texture up to but not including Max. Each
            // reads from "<dir><childDir><type>/" using a "." plus the lower-cased type name as
            // extension, for example ".texture" for Texture. Because each type is added with Add,
            // this method can run only once.
            for (AssetBundleType i = AssetBundleType.Texture; i < AssetBundleType.Max; ++i)
            {
                AssetLoader tempLoader = new AssetLoader();
                tempLoader.InitLoader("EnchantLoader_" + i.ToString(), assetWWWDir + childDir + i + "/",
                assetDir + childDir + i + "/", inAssetWWWDir + childDir + i + "/", inAssetDir + childDir + i + "/", netAssetDir + childDir + i + "/", "." + i.ToString().ToLower());
                enchantLoader.m_AssetLoaderMap.Add(i, tempLoader);
            }
        }

        /// <summary>
        /// Returns a new instance rather than the singleton; only the effect name and config belong
        /// to it.
        /// </summary>
        public static EnchantLoader GetEnchantLoader()
        {
            EnchantLoader enLoader = new EnchantLoader();
            return enLoader;
        }

        public IEnumerator InitLoader(string assetName)
        {
            IEnumerator itor = InitConfigLoader(assetName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public void Release()
        {
            // Uses the config that this same instance loaded in InitLoader, so it must be called
            // on that instance.
            var map = GetDependencyAsset();
            foreach (var kvp in map)
            {
                foreach (DependencyAsset dasset in kvp.Value)
                {
                    if (dasset.AssetType == AssetBundleType.Shd)
                    {
                        ShaderExtendLoader.UnLoad(dasset.AssetName);
                    }
                    else if (enchantLoader.m_AssetLoaderMap.ContainsKey(dasset.AssetType))
                    {
                        enchantLoader.m_AssetLoaderMap[dasset.AssetType].ReleaseAsset(dasset.AssetName, null);
                    }
                }
            }
            // The effect itself is released last, after all of its dependencies.
            enchantLoader.m_EffectLoader.ReleaseAsset(m_AssetName, null);
        }

        public GameObject GetMainGameObject()
        {
            if (enchantLoader.m_EffectLoader != null)
            {
                GameObject enchantObj = enchantLoader.m_EffectLoader.GetMainAsset(m_AssetName) as GameObject;
                // On iOS the effect's bundle is unloaded after the object has been read from it.
                if (CommonValue.PhoneOS == Phone_OS.Ios)
                {
                    enchantLoader.m_EffectLoader.UnloadAssetBundle(m_AssetName);
                }
                return enchantObj;
            }
            return null;
        }

        public IEnumerator Load()
        {
            IEnumerator itor = null;
            var map = GetDependencyAsset();
            // SortedDictionary enumerates its keys in ascending order, so dependency groups load
            // in key order, one asset at a time, before the effect.
            foreach (var kvp in map)
            {
                foreach (DependencyAsset dasset in kvp.Value)
                {
                    // A dependency is loaded only when its type has a loader in the map; shaders
                    // then go through ShaderExtendLoader instead of that loader.
                    if (enchantLoader.m_AssetLoaderMap.ContainsKey(dasset.AssetType))
                    {
                        AssetLoader assetLoader = enchantLoader.m_AssetLoaderMap[dasset.AssetType];
                        if (dasset.AssetType == AssetBundleType.Shd)
                        {
                            itor = ShaderExtendLoader.LoadShader(dasset.AssetName);
                            while (itor.MoveNext())
                            {
                                yield return null;
                            }
                        }
                        else
                        {
                            itor = assetLoader.LoadAssetSync(dasset.AssetName, false, false);
                            while (itor.MoveNext())
                            {
                                yield return null;
                            }
                        }
                    }
                }
            }

            // Re-points the shared effect loader at this effect's folder with the ".enceff"
            // extension just before loading, so the folder of the most recent Load is the one in
            // effect.
            enchantLoader.m_EffectLoader.InitLoader("EnchantLoader_Eff", mAssetWWWDir + mAssetChildDir + m_AssetName + "/", mAssetDir + mAssetChildDir + m_AssetName + "/",
                mInAssetWWWDir + mAssetChildDir + m_AssetName + "/", mInAssetDir + mAssetChildDir + m_AssetName + "/", mNetAssetDir + mAssetChildDir + m_AssetName + "/", ".enceff");
            itor = enchantLoader.m_EffectLoader.LoadAssetSync(m_AssetName, false, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        internal IEnumerator InitConfigLoader(string assetName)
        {
            m_AssetName = assetName;

            // The config is looked up in three locations, the asset directory, the inner directory
            // and the network directory, each as "<base><childDir><assetName>/".
            string outFile = mAssetDir + mAssetChildDir + assetName + "/";
            string inFile = mInAssetDir + mAssetChildDir + assetName + "/";
            string netFile = mNetAssetDir + mAssetChildDir + assetName + "/";
            // A new config replaces any earlier one, so calling InitLoader again switches this
            // instance to another effect.
            m_ABConfig = new AssetBundleConfig();
            IEnumerator itor = m_ABConfig.LoadConfigSync(outFile, inFile, netFile, assetName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        internal SortedDictionary<int, List<DependencyAsset>> GetDependencyAsset()
        {
            if (m_ABConfig != null)
            {
                // Groups are keyed by number, and each list holds the dependency assets with their
                // bundle types.
                return m_ABConfig.GetConfig(m_AssetName);
            }
            return null;
        }
    }
}
