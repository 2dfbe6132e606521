/*
 * A singleton that maps each UI prefab name to a reference-counted pack, which loads the prefab
 * through UIWndLoader on the shared UI coroutine host. LoadUIPrefab creates the pack on the first
 * request and counts every call. The callback fires at once if the asset is already loaded,
 * otherwise when the loading coroutine finishes. ReleaseUIPrefab lowers the count, and for a
 * non-resident prefab at zero it stops loading and releases the prefab in UIWndLoader, after which
 * a new request loads it again. GetUIPrefab returns a fresh instance only once loading has
 * finished.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// UIPrefab加载器 单例
    /// 做用是加载UIPrefab根节点
    /// </summary>
    public class UIPrefabLoader : InstanceBase<UIPrefabLoader>
    {
        /// <summary>
        /// Packs are never removed from this map, so a released name keeps its pack and state and
        /// is loaded again by the next LoadUIPrefab.
        /// </summary>
        private Dictionary<string, UIPrefabPack> m_UIPrefabCb = new Dictionary<string, UIPrefabPack>();

        public UIPrefabLoader()
            : base()
        {
            
        }

        /// <summary>
        /// Each call adds one reference and one callback registration, so it must be matched by one
        /// ReleaseUIPrefab with the same callback for the count to reach zero.
        /// </summary>
        public void LoadUIPrefab(string strPrefabName, Callback<string> callBack)
        {
            UIPrefabPack pack = null;
            if (null == m_UIPrefabCb)
            {
                m_UIPrefabCb = new Dictionary<string, UIPrefabPack>();
            }
            if (false == m_UIPrefabCb.ContainsKey(strPrefabName))
            {
                // New packs run their loading coroutine on UICoroutine.uiCoroutine.
                pack = new UIPrefabPack(strPrefabName, UICoroutine.uiCoroutine);
                m_UIPrefabCb[strPrefabName] = pack;
            }
            else
            {
                pack = m_UIPrefabCb[strPrefabName];
            }
            
            if (null != pack)
            {
                pack.TryLoadAsset(callBack);
            }
        }

        /// <summary>
        /// Unknown names are ignored and no pack is created.
        /// </summary>
        public void ReleaseUIPrefab(string strPrefabName, Callback<string> callBack)
        {
            UIPrefabPack pack = (null != m_UIPrefabCb && m_UIPrefabCb.ContainsKey(strPrefabName)) ? m_UIPrefabCb[strPrefabName] : null;
            if (null != pack)
            {
                pack.ReleaseAsset(callBack);
            }
        }

        /// <summary>
        /// Returns null for an unknown name or for a pack that has not finished loading; every
        /// successful call instantiates a new copy.
        /// </summary>
        public GameObject GetUIPrefab(string strPrefabName)
        {
            GameObject obj = null;
            UIPrefabPack pack = (null != m_UIPrefabCb && m_UIPrefabCb.ContainsKey(strPrefabName)) ? m_UIPrefabCb[strPrefabName] : null;
            if (null != pack)
            {
                obj = pack.GetInstance();
            }
            return obj;
        }


        private class UIPrefabPack
        {
            #region Attrbute
            /// <summary>
            /// Multicast delegate holding every registered callback; all of them are invoked
            /// together when a load completes.
            /// </summary>
            Callback<string> m_CallBack;

            AssetState m_AssetState;

            string m_PrefabName;
            /// <summary>
            /// When true, ReleaseAsset never unloads; the flag is also passed to UIWndLoader when
            /// loading.
            /// </summary>
            bool m_IsResident;//常驻内存
            /// <summary>
            /// Counts TryLoadAsset calls not yet matched by ReleaseAsset; it can go negative, which
            /// only logs a warning.
            /// </summary>
            int m_AssetRefer;
            UnityEngine.Object m_AssetObject;

            MonoBehaviour m_LoadingMono;
            Coroutine m_LoadingCoroutine;

            private bool NeedLoad
            {
                // Loading starts only from Waitting or HasRelease; while LocalLoading, further
                // requests just join the pending callbacks.
                get { return m_AssetState == AssetState.Waitting || m_AssetState == AssetState.HasRelease; }
            }

            private bool Already
            {
                get { return m_AssetState == AssetState.Finish; }
            }
            #endregion

            internal UIPrefabPack(string  name, MonoBehaviour loadingMono  )
            {
                m_PrefabName = name;
                m_LoadingMono = loadingMono;
                m_AssetRefer = 0;
            }

            /// <summary>
            /// 尝试加载资源,根据加载状态或增加引用计数
            /// </summary>
            /// <param name="callBack">加载成功回调函数</param>
            internal void TryLoadAsset(Callback<string> callBack)
            {
                // The count and callback are added before the state check, so a caller of an
                // already loaded pack is called back at once and also stays in m_CallBack for any
                // later reload.
                ++m_AssetRefer;
                m_CallBack += callBack;
                if (Already)
                {
                    if (null != callBack)
                    {
                        callBack(m_PrefabName);
                    }
                }
                else if (NeedLoad)
                {
                    if (null != m_LoadingMono)
                    {
                        if (null != m_LoadingCoroutine)
                        {
                            Debug.LogWarning("");
                        }
                        // The handle is kept so ReleaseAsset can stop a load that is still in
                        // progress.
                        m_LoadingCoroutine = m_LoadingMono.StartCoroutine(LoadAssetSync());
                    }
                    else
                    {
                        Debug.LogError("");
                    }
                }
            }

            /// <summary>
            /// 卸载资源,减少引用计数,并清空引用
            /// </summary>
            internal void ReleaseAsset(Callback<string> callBack)
            {
                --m_AssetRefer;
                if (m_AssetRefer < 0)
                {
                    Debug.LogWarning("");
                }
                m_CallBack -= callBack;
                // Example: two TryLoadAsset calls and one ReleaseAsset leave the count at 1, so
                // nothing is unloaded; a second release brings it to 0 and unloads.
                if (!m_IsResident && m_AssetRefer <= 0)
                {
                    if (null != m_LoadingMono)
                    {
                        m_LoadingMono.StopCoroutine(m_LoadingCoroutine);
                        m_LoadingCoroutine = null;
                    }
                    UIWndLoader.ReleasePrefab(m_PrefabName);
                    // HasRelease lets the next TryLoadAsset start a fresh load.
                    m_AssetState = AssetState.HasRelease;
                }
            }

            /// <summary>
            /// 获取资源实例
            /// </summary>
            internal GameObject GetInstance()
            {
                GameObject retObj = null;
                if(!Already)
                {
                    Debug.LogWarning("UIPrefabPack.GetInstance do not ready");
                }
                else if (null == m_AssetObject)
                {
                    Debug.LogWarning("UIPrefabPack.GetInstance m_AssetObject can not be null");
                }
                else
                {
                    // The cast yields null if the loaded asset is not a GameObject.
                    retObj = UnityEngine.Object.Instantiate(m_AssetObject) as GameObject;
                }

                return retObj;
               
            }

            /// <summary>
            /// 加载资源
            /// </summary>
            IEnumerator LoadAssetSync()
            {
                m_AssetState = AssetState.LocalLoading;

                // Steps through UIWndLoader's enumerator by hand, forwarding each yielded value so
                // this coroutine waits exactly as that loader does.
                var itor = UIWndLoader.LoadUIPrefabSync(m_PrefabName, m_IsResident);
                while (itor.MoveNext())
                {
                    yield return itor.Current;
                }

                m_AssetObject = UIWndLoader.GetPrefab(m_PrefabName);
                if (null == m_AssetObject)
                {
                    Debug.LogError("UIPrefabPack.LoadAssetSync load " + m_PrefabName + " fail");
                }

                // The state becomes Finish even when the prefab came back null, so later
                // GetInstance calls log the null-asset warning instead of loading again.
                m_AssetState = AssetState.Finish;
                if (null != m_CallBack)
                {
                    m_CallBack(m_PrefabName);
                }
            }


        }
    }

}
