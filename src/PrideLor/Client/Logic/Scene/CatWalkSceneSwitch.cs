using System.Collections;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// The switch to the catwalk's PK stage, on leaving the backstage room for the show, with its
    /// scene behaviour (ScenceType.CatWalkPK) and the PK window as the main one.
    /// </summary>
    public class CatWalkSceneSwitch : SceneSwitchBase
    {
        public override string SceneName
        {
            get { return "catwalk_pk"; }
        }

        public override IScenceType AddComponent()
        {
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            return unityLogic != null ? unityLogic.AddCompent(ScenceType.CatWalkPK) : null;
        }

        public override IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_catwalkpk, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
            UIMgr.SetMainUI(UIFlag.ui_catwalkpk);
        }
    }
}
