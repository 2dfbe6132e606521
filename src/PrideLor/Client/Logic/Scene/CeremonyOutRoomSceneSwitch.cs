using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// The switch into the dance group ceremony's room (outside, where the guests walk): its scene
    /// behaviour (ScenceType.CeremonyOut_Scene), the guests' models as DanceGroupCeremonyData
    /// holds them, and the ceremony room window as the main one.
    /// </summary>
    public class CeremonyOutRoomSceneSwitch : SceneSwitchBase
    {
        public override string SceneName
        {
            get { return "CeremonyOutScene"; }
        }

        public override IScenceType AddComponent()
        {
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            return unityLogic != null ? unityLogic.AddCompent(ScenceType.CeremonyOut_Scene) : null;
        }

        public override IEnumerator CreateScenePlayer()
        {
            return DanceGroupCeremonyData.CreateAllCeremonyPlayer();
        }

        public override IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_dancegroupceremonyroom, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
            UIMgr.SetMainUI(UIFlag.ui_dancegroupceremonyroom);
        }
    }
}
