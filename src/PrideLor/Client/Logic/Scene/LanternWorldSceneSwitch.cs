using System.Collections;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// The switch to the lantern world's scene, on the lantern base info, with its scene behaviour
    /// (LanternScene, which drives the scene's magic book) and the lantern world window as the main
    /// one.
    /// </summary>
    public class LanternWorldSceneSwitch : SceneSwitchBase
    {
        public override string SceneName
        {
            get { return "lantern_world"; }
        }

        public override IScenceType AddComponent()
        {
            return CSceneBehaviour.Current != null ? CSceneBehaviour.Current.gameObject.AddComponent<LanternScene>() : null;
        }

        public override IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_lanternworld, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
            UIMgr.SetMainUI(UIFlag.ui_lanternworld);
        }
    }
}
