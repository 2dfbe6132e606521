using System.Collections;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// The switch to the PK stage on the first round of a promotion challenge, with its scene
    /// behaviour (ScenceType.LWStarPKScene), the switching window and the PK window as the main one;
    /// once they show, the stage sets its first round going.
    /// </summary>
    public class LWStarPKSceneSwitch : SceneSwitchBase
    {
        private ICatWalkScene m_Scene;

        public override string SceneName
        {
            get { return "lwstar_pk"; }
        }

        public override IScenceType AddComponent()
        {
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            IScenceType scene = unityLogic != null ? unityLogic.AddCompent(ScenceType.LWStarPKScene) : null;
            m_Scene = scene as ICatWalkScene;
            return scene;
        }

        /// <summary>
        /// The switching window comes first: the stage reports each round's loading to it.
        /// </summary>
        public override IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_catwalkswitching, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = UIMgr.ShowUIAsync(UIFlag.ui_lwstarpk, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
            UIMgr.SetMainUI(UIFlag.ui_lwstarpk);
            if (m_Scene != null)
            {
                m_Scene.SendGetNextRoundInfo(true);
            }
        }
    }
}
