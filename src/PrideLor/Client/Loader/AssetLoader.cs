using System.Collections;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Loads the asset bundles of one kind (icons, effects ...) by asset name, from the download
    /// when an update is due, else from the local copy, else from the bundled one, the way
    /// TxtLoader finds its files. Each asset counts its users: a release by the last one unloads
    /// it; the loader starts from nothing loaded. The bools of the load and release calls are not used.
    /// </summary>
    public class AssetLoader
    {
        private class AssetInfo
        {
            public AssetBundle m_Bundle;
            public Object m_MainAsset;
            public bool m_bLoaded;
            public int m_nRefCount;
            public List<Callback<string>> m_CallBacks = new List<Callback<string>>();
        }

        private string m_strName = string.Empty;
        private string m_AssetWWWDir = string.Empty;
        private string m_AssetDir = string.Empty;
        private string m_InAssetWWWDir = string.Empty;
        private string m_InAssetDir = string.Empty;
        private string m_NetAssetDir = string.Empty;
        private string m_Extension = string.Empty;
        private Dictionary<string, AssetInfo> m_Assets = new Dictionary<string, AssetInfo>();
        private readonly System.Type m_AssetType;

        public AssetLoader() : this(typeof(Object))
        {
        }

        /// <summary>
        /// A loader of one kind asks its bundles for an asset of that kind's type.
        /// </summary>
        public AssetLoader(System.Type assetType)
        {
            m_AssetType = assetType;
        }

        public void InitLoader(string name, string assetWWWDir, string assetDir, string inAssetWWWDir, string inAssetDir, string netAssetDir, string extension)
        {
            m_strName = name;
            m_AssetWWWDir = assetWWWDir;
            m_AssetDir = assetDir;
            m_InAssetWWWDir = inAssetWWWDir;
            m_InAssetDir = inAssetDir;
            m_NetAssetDir = netAssetDir;
            m_Extension = extension;
            m_Assets.Clear();
        }

        /// <summary>
        /// Null until the asset has loaded.
        /// </summary>
        public Object GetMainAsset(string assetName)
        {
            AssetInfo info = null;
            return m_Assets.TryGetValue(assetName, out info) ? info.m_MainAsset : null;
        }

        /// <summary>
        /// Loads on the main coroutine and calls back with the name once loaded.
        /// </summary>
        public void LoadAssetAsync(string assetName, bool bDependency, Callback<string> callBack, bool bKeep)
        {
            AssetInfo info = AddUser(assetName);
            if (info.m_bLoaded)
            {
                if (callBack != null)
                    callBack(assetName);
                return;
            }
            if (callBack != null)
                info.m_CallBacks.Add(callBack);
            if (info.m_nRefCount == 1)
                MainCoroutine.mainCoroutine.StartCoroutine(Load(assetName, info));
        }

        public IEnumerator LoadAssetSync(string assetName)
        {
            return LoadAssetSync(assetName, false, false);
        }

        public IEnumerator LoadAssetSync(string assetName, bool bDependency, bool bKeep)
        {
            AssetInfo info = AddUser(assetName);
            if (info.m_nRefCount == 1)
            {
                IEnumerator itor = Load(assetName, info);
                while (itor.MoveNext())
                    yield return null;
            }
            while (!info.m_bLoaded)
                yield return null;
        }

        public void ReleaseAsset(string assetName, Callback<string> callBack)
        {
            ReleaseAsset(assetName, callBack, false);
        }

        public void ReleaseAsset(string assetName, Callback<string> callBack, bool bUnloadAll)
        {
            AssetInfo info = null;
            if (!m_Assets.TryGetValue(assetName, out info))
                return;
            info.m_CallBacks.Remove(callBack);
            if (--info.m_nRefCount <= 0)
            {
                UnloadAssetBundle(assetName);
                m_Assets.Remove(assetName);
            }
        }

        /// <summary>
        /// Frees the bundle and keeps the main asset taken from it.
        /// </summary>
        public void UnloadAssetBundle(string assetName)
        {
            AssetInfo info = null;
            if (m_Assets.TryGetValue(assetName, out info) && info.m_Bundle != null)
            {
                info.m_Bundle.Unload(false);
                info.m_Bundle = null;
            }
        }

        private AssetInfo AddUser(string assetName)
        {
            AssetInfo info = null;
            if (!m_Assets.TryGetValue(assetName, out info))
            {
                info = new AssetInfo();
                m_Assets.Add(assetName, info);
            }
            ++info.m_nRefCount;
            return info;
        }

        private IEnumerator Load(string assetName, AssetInfo info)
        {
            string fileName = assetName + m_Extension;
            if (WWWDownLoaderConfig.CheckResNeedUpdate(fileName))
            {
                DownLoadPack pack = WWWDownLoader.InsertDownLoad(fileName, m_NetAssetDir + fileName, DownLoadAssetType.AssetBundle);
                while (!pack.AssetReady)
                    yield return null;
                info.m_Bundle = pack.Bundle;
                WWWDownLoader.RemoveDownLoad(fileName);
            }
            else
            {
                string uri = File.Exists(m_AssetDir + fileName) ? m_AssetWWWDir + fileName : m_InAssetWWWDir + fileName;
                using (WWW www = new WWW(uri))
                {
                    while (!www.isDone)
                        yield return null;
                    if (www.error != null)
                        Debug.LogError(m_strName + " Load Error! AssetName : " + fileName + " " + www.error);
                    else
                        info.m_Bundle = www.assetBundle;
                }
            }
            if (info.m_Bundle != null)
            {
                AssetBundleRequest request = info.m_Bundle.LoadAsync(assetName, m_AssetType);
                while (!request.isDone)
                    yield return null;
                info.m_MainAsset = request.asset;
            }
            info.m_bLoaded = true;
            foreach (Callback<string> callBack in info.m_CallBacks.ToArray())
                callBack(assetName);
            info.m_CallBacks.Clear();
        }
    }
}
