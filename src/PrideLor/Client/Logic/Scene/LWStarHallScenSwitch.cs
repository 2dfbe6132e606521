using System.Collections;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// Missing from the first commit and written from its user (LWStarData.ShowLWStarAllScene): the
    /// switch to the charm hall, with its scene behaviour (ScenceType.LWStarHall) and the charm
    /// window, opened in scene, as the main one.
    /// </summary>
    public class LWStarHallScenSwitch : SceneSwitchBase
    {
        public override string SceneName
        {
            get { return "lwstar_hall"; }
        }

        public override IScenceType AddComponent()
        {
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            return unityLogic != null ? unityLogic.AddCompent(ScenceType.LWStarHall) : null;
        }

        public override IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_lwstar, new LWStarParam(true, false, UIFlag.Invalid));
            while (itor.MoveNext())
            {
                yield return null;
            }
            UIMgr.SetMainUI(UIFlag.ui_lwstar);
        }
    }
}
