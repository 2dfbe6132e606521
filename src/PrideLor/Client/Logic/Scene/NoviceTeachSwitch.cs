using System.Collections;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// The switch to the newcomer lesson when a new role is to pick its look: its scene behaviour
    /// (ScenceType.Novice) and the lesson window as the main one.
    /// </summary>
    public class NoviceTeachSwitch : SceneSwitchBase
    {
        public override string SceneName
        {
            get { return "novice_teach"; }
        }

        public override IScenceType AddComponent()
        {
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            return unityLogic != null ? unityLogic.AddCompent(ScenceType.Novice) : null;
        }

        public override IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_noviceteaching, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
            UIMgr.SetMainUI(UIFlag.ui_noviceteaching);
        }
    }
}
