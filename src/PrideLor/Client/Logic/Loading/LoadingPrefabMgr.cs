/*
 * Loads one named prefab through coroutines, instantiates it as a persistent object, activates it
 * and broadcasts the subclass's show event, with the loading overlay around the load when asked.
 * OnDestroyUI destroys the instance and releases the prefab. Subclasses supply PrefabName and
 * EventDef, whose base defaults are empty strings.
 */
using System;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Loader;
using UnityEngine;

namespace PrideLor.Client.Logic.Loading
{
    public class LoadingPrefabParam
    {
        public  LoadingPrefabParam(object param,bool isShowLoading)
        {
            this.Param = param;
            this.IsShowLoading = isShowLoading;
        }

        public object Param { get; private set; }
        public bool IsShowLoading { get; private set; }
   
    }
    public class LoadingPrefabMgr
    {
        protected GameObject showObj = null;

        #region 需要类继承的变量和方法

        protected virtual string PrefabName { get { return string.Empty; } }
        protected virtual string EventDef { get { return string.Empty; } }

        #endregion

        #region 显示的逻辑

        /// <summary>
        /// Always asks for the loading overlay. The inner enumerator is stepped by hand with null
        /// yielded per step, so values it yields are dropped and the caller advances once per inner
        /// step.
        /// </summary>
        protected IEnumerator StartInitPrefab(object obj)
        {
            LoadingPrefabParam prefabParam = new LoadingPrefabParam(obj,true);
            if (prefabParam != null)
            {
                IEnumerator itor = InitShowPrefab(prefabParam);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        protected IEnumerator InitShowPrefab(LoadingPrefabParam param)
        {
            if (param != null)
            {
                bool isShowLoading = param.IsShowLoading;
                if (isShowLoading)
                {
                    LoadingMgr.ShowLoading(true);
                }
                IEnumerator itor = PrefabLoader.LoadPrefabSync(PrefabName, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                UnityEngine.Object tempObj = PrefabLoader.GetPrefab(PrefabName);
                // If the prefab is not found, showObj keeps its earlier value, which is null
                // unless a previous call set it; in the null case no show event is sent.
                if (tempObj != null)
                {
                    showObj = UnityEngine.Object.Instantiate(tempObj) as GameObject;
                    showObj.name = PrefabName;
                    // Survives scene loads, so it stays until OnDestroyUI destroys it.
                    GameObject.DontDestroyOnLoad(showObj);
                }


                if (showObj != null)
                {
                    showObj.SetActive(true);
                    if (!String.IsNullOrEmpty(EventDef))
                    {
                        // This broadcasts the subclass's EventDef event name.
                        Messenger<bool>.Broadcast(EventDef, true, MessengerMode.DONT_REQUIRE_LISTENER);
                    }
                }
                
                // The overlay is hidden whether or not instantiation worked.
                if (isShowLoading)
                {
                    LoadingMgr.ShowLoading(false);
                }
            }
            else
            {
                Debug.LogError("LoadingStageMgr InitShowStage param can not be null.");
            }
        }

        #endregion

        #region 销毁的逻辑

        public void OnDestroyUI()
        {
            if (showObj != null)
            {
                showObj.SetActive(false);
                GameObject.Destroy(showObj);
                showObj = null;
            }

            // Runs even when no instance exists; an empty PrefabName skips the release.
            ReleasePerfab();
        }

        private void ReleasePerfab()
        {
            if (!String.IsNullOrEmpty(PrefabName))
            {
                PrefabLoader.ReleasePrefab(PrefabName);
            }
        }

        #endregion
    }
}
