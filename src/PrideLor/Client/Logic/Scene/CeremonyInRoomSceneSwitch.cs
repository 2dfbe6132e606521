using System.Collections;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// The switch into the ceremony itself (inside, the applicant and the rookies on their
    /// stands): its scene behaviour (ScenceType.CeremonyIn_Scene) copies their models there, and
    /// the ceremony room window stays the main one.
    /// </summary>
    public class CeremonyInRoomSceneSwitch : SceneSwitchBase
    {
        public override string SceneName
        {
            get { return "CeremonyInScene"; }
        }

        public override IScenceType AddComponent()
        {
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            return unityLogic != null ? unityLogic.AddCompent(ScenceType.CeremonyIn_Scene) : null;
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
