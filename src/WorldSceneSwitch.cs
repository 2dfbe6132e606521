using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Tips;

/// <summary>
/// The switch back to the world: the world scene with its behaviours, and the given window (the
/// world window where none is given) shown over the world window as the main one, with what the
/// world is to be told: the back data's second window opened with its data, and its tips shown in
/// the tips box.
/// </summary>
public class WorldSceneSwitch : SceneSwitchBase
{
    private UIFlag m_ShowUI;
    private BackToWorldData m_BackData;

    public WorldSceneSwitch(UIFlag showUI, BackToWorldData backData)
    {
        m_ShowUI = showUI;
        m_BackData = backData;
    }

    public override string SceneName
    {
        get { return "world_modify"; }
    }

    public override IScenceType AddComponent()
    {
        return CSceneBehaviour.Current != null ? CSceneBehaviour.Current.gameObject.AddComponent<WorldScene>() : null;
    }

    public override IEnumerator PrepareUIAndData()
    {
        UIMgr.SetMainUI(UIFlag.ui_world);
        IEnumerator itor = UIMgr.ShowUIAsync(m_ShowUI != UIFlag.none ? m_ShowUI : UIFlag.ui_world, m_BackData);
        while (itor.MoveNext())
        {
            yield return null;
        }
        if (m_BackData != null && m_BackData.m_SecondFlagToWorld != null)
        {
            itor = UIMgr.ShowUIAsync(m_BackData.m_SecondFlagToWorld.NextUIFlag, m_BackData.m_SecondFlagToWorld.ExData);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        if (m_BackData != null && !string.IsNullOrEmpty(m_BackData.m_strTips))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(m_BackData.m_strTips));
        }
    }
}
