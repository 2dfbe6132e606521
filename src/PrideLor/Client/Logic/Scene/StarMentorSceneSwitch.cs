/*
 * Switches into the star mentor scene. It clears the stage scene animations instead of loading
 * any, then shows the star mentor UI asynchronously. After that it makes the UI the main UI, marks
 * star mentor mode as active and refreshes the last open time.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.StarMentor;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// 明星助教场景切换
    /// </summary>
    public class StarMentorSceneSwitch : SceneSwitchBase
    {
        public override string SceneName
        {
            get { return CommonDef.STAR_MENTOR_SCENE_NAME; }
        }

        public override IEnumerator LoadSceneAnimation()
        {
            AnimationLoader.ClearStageSceneAnimation();
            yield return null;
        }

        public override System.Collections.IEnumerator PrepareUIAndData()
        {
            var itor = UIMgr.ShowUIAsync(UIFlag.ui_starmentor, null);
            // Forwarding each step's Current lets the caller's coroutine wait on whatever the UI
            // loader yields. The main-UI and state updates run only after loading has finished.
            while (itor.MoveNext())
            {
                yield return itor.Current;
            }
            UIMgr.SetMainUI(UIFlag.ui_starmentor);
            StarMentorData.InStarMentor = true;
            StarMentorData.RefreshLastOpenTime();
        }
    }
}
