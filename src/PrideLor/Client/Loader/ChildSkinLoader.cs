/*
 * Loads a skinned-mesh prefab and the bone-name asset of each of its renderers from an
 * AssetBundle. The bundle comes through WWWDownLoader when the resource needs an update, or
 * otherwise from a local path, falling back to the inner directory when the file is missing.
 * Instances are shared per resource name through a static map with a reference count, and
 * LoadMeshRenderer keeps one iterator so each instance loads once. GetMainGameObject then
 * instantiates the prefab and splits it into detached mesh and bone objects plus a particle
 * emission map. InitChildSkinLoader must set the static directories before any load, and both load
 * paths broadcast LOAD_ONEASSET_FINISH when they end.
 */
using PrideLor.Client.Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using PrideLor.Client.Common.Messengers;
using System.IO;

namespace PrideLor.Client.Loader
{
    public class ChildSkinLoader
    {
        private GameObject m_Prefb;
        /// <summary>
        /// Holds one entry per bone-name request, in the order the renderers were found; IsLoadSuc
        /// requires at least one entry.
        /// </summary>
        private List<object> m_BoneNames = new List<object>();
        /// <summary>
        /// Kept so that repeated LoadMeshRenderer calls continue or finish the same load instead of
        /// starting another.
        /// </summary>
        private IEnumerator itor;
        /// <summary>
        /// Starts at 1 for the creating caller; each further GetkinnedMeshRendererLoader call adds
        /// one and each Release removes one.
        /// </summary>
        public uint m_RefNum = 1;
        private string m_ResuceName;
        private string m_ChildPath;
        /// <summary>
        /// Held until _Release unloads it together with its loaded objects.
        /// </summary>
        private AssetBundle m_AssetBundle;
        public ChildSkinLoader(string strFileName, string childPath)
        {
            m_ResuceName = strFileName;
            m_ChildPath = childPath;
        }

        private static AssetBundle s_DefaultSkins = null;
        private static Material[] s_DefaultLegSkinMat = null;

        private static ChildSkinLoader m_ChildSkinLoader = null;
        private static string m_sMaterialDir = string.Empty;
        private static string m_sMaterialWWWDir = string.Empty;
        private static string m_sInMaterialDir = string.Empty;
        private static string m_sInMaterialWWWDir = string.Empty;
        private static string m_sNetMaterialDir = string.Empty;
        /// <summary>
        /// Keyed by resource file name; Release removes the entry when the count reaches zero.
        /// </summary>
        private static Dictionary<string, ChildSkinLoader> m_mapRoleBodyLoader = new Dictionary<string, ChildSkinLoader>();
        /// <summary>
        /// Sets the directory prefixes that every load path is built from; they start empty, so
        /// call this before LoadDefaultSkin or any LoadRenderer.
        /// </summary>
        public static void InitChildSkinLoader(string materialDir, string materialWWWDir, string inMaterialDir, string inMaterialWWWDir, string netMaterialDir)
        {
            m_sMaterialDir = materialDir;
            m_sMaterialWWWDir = materialWWWDir;
            m_sInMaterialDir = inMaterialDir;
            m_sInMaterialWWWDir = inMaterialWWWDir;
            m_sNetMaterialDir = netMaterialDir;
        }
        public string ResuceName
        {
            get
            {
                return m_ResuceName;
            }
        }
        private static string GetSkinResPath()
        {
            // With netMaterialDir "Net/", the result is "Net/Skin/", and the default skin is
            // fetched from "Net/Skin/childdefault.skn".
            return m_sNetMaterialDir + "Skin/";
        }
        public static IEnumerator LoadDefaultSkin()
        {
            string strName = "childdefault.skn";
            // Makes the same choice as the per-resource loads: a resource needing an update is
            // downloaded through WWWDownLoader, and any other is read locally.
            if (WWWDownLoaderConfig.CheckResNeedUpdate(strName))
            {
                DownLoadPack downloadPack
                = WWWDownLoader.InsertDownLoad(
                    strName,
                    GetSkinResPath() + strName,
                    DownLoadAssetType.ChildRoleSkeleton);
                // A null pack leaves s_DefaultSkins unchanged, and the download entry is removed
                // either way.
                if (downloadPack != null)
                {
                    while (!downloadPack.AssetReady)
                        yield return null;
                    s_DefaultSkins = downloadPack.Bundle;
                }
                WWWDownLoader.RemoveDownLoad(strName);
            }
            else
            {

                string strSkins = m_sMaterialWWWDir + "Skin/" + "childdefault.skn";
                string assetPath = m_sMaterialDir + "Skin/" + "childdefault.skn";
                // Prefers the material directory; if the file is absent there, the WWW path
                // switches to the inner material directory.
                if (!File.Exists(assetPath))
                {
                    strSkins = m_sInMaterialWWWDir + "Skin/" + "childdefault.skn";
                }
                WWW www = null;
                using (www = new WWW(strSkins))
                {

                    while (!www.isDone)
                    {
                        yield return null;
                    }
                    // On error, s_DefaultSkins keeps whatever value it had before.
                    if (www.error != null)
                    {
                        Debug.LogError("Skin Load Error!");
                        Debug.LogError(www.error);
                    }
                    else
                    {
                        s_DefaultSkins = www.assetBundle;
                    }
                    www.Dispose();
                    www = null;
                }
            }
            // Broadcast after success and failure alike, and no listener is required.
            Messenger.Broadcast("LOAD_ONEASSET_FINISH", MessengerMode.DONT_REQUIRE_LISTENER);
        }

        public static void releasedefaultSkins()
        {
            if (s_DefaultSkins != null)
            {
                // Unload(true) also destroys objects already loaded from the bundle.
                s_DefaultSkins.Unload(true);
                s_DefaultSkins = null;
            }
        }

        /// <summary>
        /// A name already in the map returns the existing instance and ignores childPath, so the
        /// first caller's path is used for everyone.
        /// </summary>
        public static ChildSkinLoader GetkinnedMeshRendererLoader(string strFileName, string childPath)
        {
            ChildSkinLoader curChildSkinLoader = null;
            if (m_mapRoleBodyLoader.ContainsKey(strFileName))
            {
                curChildSkinLoader = m_mapRoleBodyLoader[strFileName];
                curChildSkinLoader.m_RefNum += 1;

            }
            else
            {
                curChildSkinLoader = new ChildSkinLoader(strFileName, childPath);
                m_mapRoleBodyLoader.Add(strFileName, curChildSkinLoader);
            }
            return curChildSkinLoader;
        }

        public IEnumerator LoadMeshRenderer()
        {
            // The iterator is created only once; after it has finished, MoveNext returns false and
            // this method ends immediately.
            if (itor == null)
            {
                itor = LoadRenderer();
            }
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        private IEnumerator LoadRenderer()
        {
            // Names starting with "bother_" skip all loading and only broadcast, so IsLoadSuc
            // stays false for them.
            if (!ResuceName.StartsWith("bother_"))
            {
                if (WWWDownLoaderConfig.CheckResNeedUpdate(ResuceName))
                {
                    // The download URL is the network directory plus the child path plus the file
                    // name, and the finished bundle is taken from the pack.
                    DownLoadPack downloadPack
                        = WWWDownLoader.InsertDownLoad(ResuceName, m_sNetMaterialDir + m_ChildPath + ResuceName,
                                                        DownLoadAssetType.ChildRoleSkeleton);
                    if (downloadPack != null)
                    {
                        while (!downloadPack.AssetReady)
                            yield return null;
                        m_AssetBundle = downloadPack.Bundle;
                    }
                    WWWDownLoader.RemoveDownLoad(ResuceName);
                }
                else
                {
                    string assetWWWPath = m_sMaterialWWWDir + m_ChildPath + ResuceName;
                    string assetPath = m_sMaterialDir + m_ChildPath + ResuceName;
                    // Same fallback as the default skin: if the file is missing from the material
                    // directory, the inner directory's WWW path is used.
                    if (!File.Exists(assetPath))
                    {
                        assetWWWPath = m_sInMaterialWWWDir + m_ChildPath + ResuceName;
                    }
                    WWW www = null;
                    using (www = new WWW(assetWWWPath))
                    {

                        while (!www.isDone)
                        {
                            yield return null;
                        }
                        // An empty error string counts as success here, not only a null one.
                        if (string.IsNullOrEmpty(www.error))
                        {
                            m_AssetBundle = www.assetBundle;
                        }
                        else
                        {
                            Debug.LogError(www.error + "." + ResuceName);
                        }
                        www.Dispose();
                        www = null;
                    }

                }


                // A failed download or WWW error leaves the bundle null, and extraction is
                // skipped.
                if (m_AssetBundle != null)
                {
                    AssetBundleRequest gameObjectRequest = null;
                    AssetBundleRequest boneNameRequest = null;

                    // The prefab's asset name is the file name without ".clh"; for example,
                    // "coat01.clh" loads "coat01".
                    gameObjectRequest = m_AssetBundle.LoadAsync(ResuceName.Replace(".clh", string.Empty), typeof(GameObject));

                    while (!gameObjectRequest.isDone)
                    {
                        yield return null;
                    }

                    if (m_AssetBundle != null)
                    {
                        List<AssetBundleRequest> las = new List<AssetBundleRequest>();
                        m_Prefb = (GameObject)gameObjectRequest.asset;
                        if (m_Prefb != null)
                        {
                            SkinnedMeshRenderer[] smr = m_Prefb.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                            foreach (SkinnedMeshRenderer smr1 in smr)
                            {
                                // Each renderer's bone names are looked up as the renderer name
                                // with any "(Clone)" removed, followed by "bonenames".
                                boneNameRequest = m_AssetBundle.LoadAsync(smr1.name.Replace("(Clone)", string.Empty) + "bonenames", typeof(object));
                                if (boneNameRequest != null)
                                {
                                    // Requests are inserted at the front and consumed from the
                                    // back, so they finish in issue order and m_BoneNames follows
                                    // the renderer order.
                                    las.Insert(0, boneNameRequest);
                                }
                            }
                            // Waits on the oldest pending request and yields on every pass, so
                            // each renderer takes at least one frame.
                            while (las.Count != 0)
                            {
                                AssetBundleRequest gtABR = las[las.Count - 1];
                                if (gtABR == null)
                                {
                                    break;
                                }
                                if (gtABR.isDone)
                                {
                                    m_BoneNames.Add(gtABR.asset);
                                    las.RemoveAt(las.Count - 1);
                                }
                                yield return null;
                            }
                        }
                        // On iOS the bundle is unloaded with false right after extraction, which
                        // keeps the prefab and bone-name objects already loaded.
                        if (CommonValue.PhoneOS == Phone_OS.Ios)
                        {
                            m_AssetBundle.Unload(false);
                        }
                    }
                }
            }
            Messenger.Broadcast("LOAD_ONEASSET_FINISH", MessengerMode.DONT_REQUIRE_LISTENER);
        }

        public bool IsLoadSuc
        {
            get
            {
                // Needs both the prefab and at least one bone-name asset, so a prefab without
                // skinned renderers counts as a failure.
                return m_Prefb != null && m_BoneNames.Count != 0;
            }
        }

        /// <summary>
        /// 0:List
        ///1:ParticleSystem effect
        /// </summary>
        public object[] GetMainGameObject
        {
            get
            {
                object[] output = new object[2];
                GameObject tempObj = null;
                List<GameObject> skinMesh = new List<GameObject>();
                Dictionary<ParticleSystem, float> particleSystem = new Dictionary<ParticleSystem, float>();
                if (m_Prefb != null)
                {
                    // Every read makes a new instance, so callers must keep or destroy the
                    // returned objects.
                    tempObj = (GameObject)UnityEngine.Object.Instantiate(m_Prefb);
                }
                if (tempObj != null)
                {
                    SkinnedMeshRenderer[] smr = tempObj.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                    foreach (SkinnedMeshRenderer smr1 in smr)
                    {
                        // Renderers whose object name contains "_nobone" stay under the instance
                        // and are not returned.
                        if (smr1.gameObject.name.Contains("_nobone"))
                        {
                            continue;
                        }
                        skinMesh.Add(smr1.gameObject);
                        // Detached so that it survives when the instance root is destroyed below.
                        smr1.transform.parent = null;
                    }
                    // Runs after the renderers were detached, so particle systems under those
                    // renderer objects are not collected.
                    ParticleSystem[] ps = tempObj.GetComponentsInChildren<ParticleSystem>(true);

                    foreach (ParticleSystem p in ps)
                    {
                        particleSystem.Add(p, p.emissionRate);
                    }
                    // Walks backwards because detaching a child shifts the indices of the children
                    // after it.
                    for (int i = tempObj.transform.childCount - 1; i >= 0; i--)
                    {
                        Transform tempTransform = tempObj.transform.GetChild(i);
                        // Children whose name contains "Bip01", and other children that have
                        // children of their own and no renderer, are detached and returned with
                        // the meshes.
                        if (tempTransform.gameObject.name.Contains("Bip01"))
                        {
                            tempTransform.parent = null;
                            skinMesh.Add(tempTransform.gameObject);
                        }
                        else if (tempTransform.childCount > 0 && tempTransform.GetComponent<SkinnedMeshRenderer>() == null)
                        {
                            tempTransform.parent = null;
                            skinMesh.Add(tempTransform.gameObject);
                        }
                    }
                    // A root that carries a renderer not named "_nobone" is already in the
                    // returned list and is kept. Otherwise the root is destroyed together with the
                    // children still under it.
                    if (tempObj.GetComponent<SkinnedMeshRenderer>() == null)
                    {
                        UnityEngine.Object.Destroy(tempObj);
                    }
                }
                output[0] = skinMesh;
                output[1] = particleSystem;
                return output;
            }
        }
        public List<object> BoneNames
        {
            get
            {
                return m_BoneNames;
            }
        }

        private void _Release()
        {
            // m_BoneNames is cleared in place, so a list obtained earlier through BoneNames
            // becomes empty as well.
            m_Prefb = null;
            if (m_BoneNames != null)
            {
                m_BoneNames.Clear();
            }
            if (m_AssetBundle != null)
            {
                m_AssetBundle.Unload(true);
                m_AssetBundle = null;
            }
        }

        public void Release()
        {
            // Only the last holder tears down: it removes the map entry so the next request
            // creates a fresh loader, stops any download, and unloads the bundle.
            m_RefNum -= 1;
            if (m_RefNum == 0)
            {
                m_mapRoleBodyLoader.Remove(ResuceName);
                WWWDownLoader.StopLoad(ResuceName);
                WWWDownLoader.RemoveDownLoad(ResuceName);
                _Release();
            }
        }
    }
}
