using System.Collections;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// The switch into the star hall's scene (its LWStarHall scene part), with the star window
    /// opened in the scene as the main window.
    /// </summary>
    public class LWStarHallScenSwitch : SceneSwitchBase
    {
        public override string SceneName
        {
            get { return "LWStarHall"; }
        }

        public override IScenceType AddComponent()
        {
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            return unityLogic != null ? unityLogic.AddCompent(ScenceType.LWStarHall) : null;
        }

        public override IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_lwstar, new LWStarParam(true, false, UIFlag.none));
            while (itor.MoveNext())
            {
                yield return null;
            }
            UIMgr.SetMainUI(UIFlag.ui_lwstar);
        }
    }
}
