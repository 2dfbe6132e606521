using System.Collections;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// The switch to the catwalk's backstage, its scene with the catwalk main window as the main
    /// one.
    /// </summary>
    public class CatWalkMainSceneSwitch : SceneSwitchBase
    {
        public override string SceneName
        {
            get { return "catwalk_backstage"; }
        }

        public override IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_catwalkmain, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
            UIMgr.SetMainUI(UIFlag.ui_catwalkmain);
        }
    }
}
