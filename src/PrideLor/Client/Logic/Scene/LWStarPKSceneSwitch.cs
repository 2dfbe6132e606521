using System.Collections;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// The switch to the PK stage on the first round of a promotion challenge, with its scene
    /// behaviour (ScenceType.LWStarPKScene) and the PK window as the main one.
    /// </summary>
    public class LWStarPKSceneSwitch : SceneSwitchBase
    {
        public override string SceneName
        {
            get { return "lwstar_pk"; }
        }

        public override IScenceType AddComponent()
        {
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            return unityLogic != null ? unityLogic.AddCompent(ScenceType.LWStarPKScene) : null;
        }

        public override IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_lwstarpk, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
            UIMgr.SetMainUI(UIFlag.ui_lwstarpk);
        }
    }
}
