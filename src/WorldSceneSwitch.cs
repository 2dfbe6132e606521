using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;

/// <summary>
/// The switch back to the world: the world scene with its behaviours, and the given window (the
/// world window where none is given) shown over the world window as the main one, with what the
/// world is to be told.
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
    }
}
