using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network.Wedding;

/// <summary>
/// The switch into a wedding room on entering it. Each wedding type has its own room scene; the
/// room is filled from the server's record, its guests are made, and the wedding room window
/// opens.
/// </summary>
public class WeddingOutRoomSceneSwitch : SceneSwitchBase
{
    private WeddingRoomWholeInfo m_RoomInfo;

    public WeddingOutRoomSceneSwitch(WeddingRoomWholeInfo roomInfo)
    {
        m_RoomInfo = roomInfo;
    }

    public override bool IsCreatingScene
    {
        set { MyWeddingRoomData.m_IsCreatingRoom = value; }
    }

    public override string SceneName
    {
        get { return "WeddingOut_" + (m_RoomInfo != null ? m_RoomInfo.m_nWeddingType : 0); }
    }

    public override IEnumerator LoadSceneAnimation()
    {
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        yield return null;
    }

    public override IScenceType AddComponent()
    {
        return CSceneBehaviour.Current != null ? CSceneBehaviour.Current.gameObject.AddComponent<WeddingOutScene>() : null;
    }

    public override IEnumerator CreateScenePlayer()
    {
        MyWeddingRoomData.SerializeWeddingRoom(m_RoomInfo);
        IEnumerator itor = MyWeddingRoomData.CreateAllWeddingPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = MyWeddingRoomData.CheckAllWeddingPlayerVehicle();
        while (itor.MoveNext())
        {
            yield return null;
        }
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
