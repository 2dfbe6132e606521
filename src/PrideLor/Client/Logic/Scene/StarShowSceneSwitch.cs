/*
 * Switches into the star show scene. It loads the scene animations listed by the star show data
 * manager and attaches the star show scene component through the Unity logic layer. It then shows
 * the star show UI with the show-scene flag set and makes that UI the main UI.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Data;
using PrideLor.Client.Data.StarShow;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// 明星秀场景切换
    /// </summary>
    public class StarShowSceneSwitch : SceneSwitchBase
    {
        public override string SceneName
        {
            get { return "mxxc_yltt"; }
        }

        public override IEnumerator LoadSceneAnimation()
        {
            List<string> aniList = null;
            CStarShowDataMgr dataMgr = StaticData.StarShowDataMgr;
            if(dataMgr != null)
            {
                // The list stays null when no star show data manager exists, and the loader
                // receives null.
                aniList = dataMgr.AllAgentAniList;
            }
            var itor = AnimationLoader.LoadStarShowSceneAnimation(aniList);
            // Yields null on every step instead of the loader's Current, so the caller just waits
            // a frame per step.
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        /// <summary>
        /// Returns null when no Unity logic layer is registered.
        /// </summary>
        public override IScenceType AddComponent()
        {
            IScenceType type = null;
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            if (unityLogic != null)
            {
                type = unityLogic.AddCompent(ScenceType.StarShow_Scene);
            }
            return type;
        }

        public override System.Collections.IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = null;
            StarShowParam param = new StarShowParam();
            // The flag travels to the star show UI in the parameter object passed to ShowUIAsync.
            param.m_IsShowScene = true;
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            if (unityLogic != null)
            {
                itor = unityLogic.ShowUIAsync(UIFlag.ui_starshow, param);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                // The main UI is set only after the asynchronous show has run to completion.
                unityLogic.SetMainUI(UIFlag.ui_starshow);
            }
            else
            {
                // Without a Unity logic layer, the UI is neither shown nor set as main; only an
                // error is logged.
                Debug.LogError("StarShowSceneSwitch.PrepareUIAndData unityLogic can not be null");
            }
        }
    }
}
