/*
 * Lazily created single instance that shows the loading-stage prefab. ShowLoadingStage drives
 * StartInitPrefab with a null payload, so the loading overlay stays up during the load and
 * LOADING_STAGE_SHOW fires once the object is active.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Loader;
using UnityEngine;

namespace PrideLor.Client.Logic.Loading
{
    public class LoadingStageMgr : LoadingPrefabMgr
    {
         public LoadingStageMgr()
        {
        }
        private static LoadingStageMgr mInstance = null;
        public static LoadingStageMgr Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new LoadingStageMgr();
                }
                return mInstance;
            }
        }

        protected override string PrefabName { get { return CommonDef.LOADINGSTAGE_PREFAB_RES; }}
        protected override string EventDef { get { return "LOADING_STAGE_SHOW"; }}

        /// <summary>
        /// An iterator method: nothing happens unless the caller iterates it.
        /// </summary>
        public IEnumerator ShowLoadingStage()
        {
            IEnumerator itor = StartInitPrefab(null);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }
}
