using System.Collections;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// Back from a lantern stage to the lantern world when the score window is left, as
    /// LanternWorldSceneSwitch goes there, with the zone window opened over it on the stage that
    /// param names. Whether the stage was won reaches the zone window through
    /// param.m_EnterZoneType.
    /// </summary>
    public class BackToLanternZoneSceneSwitch : LanternWorldSceneSwitch
    {
        private LanternZoneWndParam m_Param;

        public BackToLanternZoneSceneSwitch(LanternZoneWndParam param, bool isSuc)
        {
            m_Param = param;
        }

        public override IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = base.PrepareUIAndData();
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = UIMgr.ShowUIAsync(UIFlag.ui_lanternzone, m_Param);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }
}
