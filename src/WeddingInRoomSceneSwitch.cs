using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Wedding;

/// <summary>
/// The switch into the ceremony when the wedding starts. Each wedding type has its own ceremony
/// scene; the ceremony scene makes the guests' copies itself, and the wedding room window opens
/// again.
/// </summary>
public class WeddingInRoomSceneSwitch : SceneSwitchBase
{
    private byte m_WeddingType;

    public WeddingInRoomSceneSwitch(byte weddingType)
    {
        m_WeddingType = weddingType;
    }

    public override bool IsCreatingScene
    {
        set { MyWeddingRoomData.m_IsCreatingRoom = value; }
    }

    public override string SceneName
    {
        get { return "WeddingIn_" + m_WeddingType; }
    }

    public override IScenceType AddComponent()
    {
        return CSceneBehaviour.Current != null ? CSceneBehaviour.Current.gameObject.AddComponent<WeddingInScene>() : null;
    }

    public override IEnumerator PrepareUIAndData()
    {
        IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_weddingroom, null);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }
}
