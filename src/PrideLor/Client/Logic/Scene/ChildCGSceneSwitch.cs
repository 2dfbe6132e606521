using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Child;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// The switch into a child cutscene. Each CG type has its own scene, whose ChildCGBehaviour
    /// names the type; the scene behaviour is added through the unity logic's ChildCG case, and the
    /// cutscene window opens.
    /// </summary>
    public class ChildCGSceneSwitch : SceneSwitchBase
    {
        private CGType m_CGType;

        public ChildCGSceneSwitch(CGType type)
        {
            m_CGType = type;
        }

        public override string SceneName
        {
            get { return "ChildCG_" + (int)m_CGType; }
        }

        public override IScenceType AddComponent()
        {
            ChildData.IsInCG = true;
            return CommonLogicData.UnityLogic != null ? CommonLogicData.UnityLogic.AddCompent(ScenceType.ChildCG) : null;
        }

        public override IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_child_cg, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }
}
