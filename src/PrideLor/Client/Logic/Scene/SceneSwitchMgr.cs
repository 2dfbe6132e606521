/*
 * Serializes scene switches through a static queue. Every TrySwitch call enqueues an iterator
 * factory with its data. A single RunSwitches coroutine drains the queue, running each switch to
 * its end before the next one starts, and s_IsSwitch is true while that runner is alive.
 * SwitchToScence is the usual switch body, stepping a SceneSwitchBase from loading through the
 * player's entry while the switching screen stays up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// Runs the scene switches one after another: a switch asked for while another runs waits its
    /// turn.
    /// </summary>
    public class SceneSwitchMgr
    {
        private static Queue<SceneSwitchInfo> s_SwitchQueue = new Queue<SceneSwitchInfo>();
        private static bool s_IsSwitch;

        public static bool IsSwitch
        {
            get { return s_IsSwitch; }
        }

        public static void TrySwitch(SceneSwitchBase sceneSwitch)
        {
            // The method group binds to the object overload, which casts back to SceneSwitchBase.
            TrySwitch(SwitchToScence, sceneSwitch);
        }

        public static void TrySwitch(CallbackReturn<IEnumerator, object> itorCb)
        {
            TrySwitch(itorCb, null);
        }

        public static void TrySwitch(CallbackReturn<IEnumerator, object> itorCb, object data)
        {
            s_SwitchQueue.Enqueue(new SceneSwitchInfo { m_ItorCb = itorCb, m_Data = data });
            // Unity runs a started coroutine up to its first yield at once, so s_IsSwitch is
            // already true when this returns. A second call in the same frame therefore only
            // enqueues.
            if (!s_IsSwitch)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(RunSwitches());
            }
        }

        private static IEnumerator RunSwitches()
        {
            s_IsSwitch = true;
            // Switches queued while an earlier one runs are picked up by this loop, not by a new
            // runner.
            while (s_SwitchQueue.Count > 0)
            {
                SceneSwitchInfo info = s_SwitchQueue.Dequeue();
                // A null callback or a null iterator skips the entry.
                IEnumerator itor = info.m_ItorCb != null ? info.m_ItorCb(info.m_Data) : null;
                while (itor != null && itor.MoveNext())
                {
                    yield return null;
                }
            }
            s_IsSwitch = false;
        }

        private static IEnumerator SwitchToScence(object sceneSwitch)
        {
            // Anything that is not a SceneSwitchBase becomes null, and the typed overload then
            // ends at once.
            return SwitchToScence(sceneSwitch as SceneSwitchBase);
        }

        /// <summary>
        /// Behind the switching screen: the UI goes, the scene loads with its animations, the
        /// scene behaviours are added, the players made, the UI and data prepared, and the player
        /// enters the scene.
        /// </summary>
        public static IEnumerator SwitchToScence(SceneSwitchBase sceneSwitch)
        {
            if (sceneSwitch == null)
            {
                yield break;
            }
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            // IsCreatingScene stays true for the whole build and is cleared only after the player
            // has entered.
            sceneSwitch.IsCreatingScene = true;

            // Without a UnityLogic, the switching screen and the UI teardown are skipped, but the
            // scene still loads.
            IEnumerator itor = unityLogic != null ? unityLogic.ShowSwitching(true, 100) : null;
            while (itor != null && itor.MoveNext())
            {
                yield return null;
            }
            itor = unityLogic != null ? unityLogic.DestoryAllUIAsync() : null;
            while (itor != null && itor.MoveNext())
            {
                yield return null;
            }
            itor = SceneLoader.LoadStageScene(sceneSwitch.SceneName);
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = sceneSwitch.LoadSceneAnimation();
            while (itor.MoveNext())
            {
                yield return null;
            }

            IScenceType scene = sceneSwitch.AddComponent();
            // CurScene is set before players and UI are prepared, so those steps can already reach
            // the new scene, as StudioData does through CSceneBehaviour.Current.
            if (CSceneBehaviour.Current != null)
            {
                CSceneBehaviour.Current.CurScene = scene;
            }
            itor = sceneSwitch.CreateScenePlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = sceneSwitch.PrepareUIAndData();
            while (itor.MoveNext())
            {
                yield return null;
            }
            // When AddComponent gives no scene, the enter step is skipped but the switching screen
            // is still hidden.
            if (scene != null)
            {
                itor = scene.IEPlayerEnterScene(true);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }

            sceneSwitch.IsCreatingScene = false;
            if (unityLogic != null)
            {
                unityLogic.HideSwitching();
            }
        }
    }
}
