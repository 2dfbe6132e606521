using System.Collections;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// Missing from the first commit and written from its user (LanternStageScoreUI_Control, when
    /// the score window is left): back from a lantern stage to the lantern world's scene, with the
    /// world window as the main one and the zone window opened over it on the stage that param
    /// names. Whether the stage was won reaches the zone window through param.m_EnterZoneType.
    /// </summary>
    public class BackToLanternZoneSceneSwitch : SceneSwitchBase
    {
        private LanternZoneWndParam m_Param;

        public BackToLanternZoneSceneSwitch(LanternZoneWndParam param, bool isSuc)
        {
            m_Param = param;
        }

        public override string SceneName
        {
            get { return "lantern_world"; }
        }

        public override IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_lanternworld, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
            UIMgr.SetMainUI(UIFlag.ui_lanternworld);
            itor = UIMgr.ShowUIAsync(UIFlag.ui_lanternzone, m_Param);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }
}
