using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;

/// <summary>
/// The score of a dance group challenge stage once it is danced: the stage's dancers in place
/// order, each with the mark the server gave; its OK leaves the stage for the world, the room and
/// the challenge's result dropped.
/// </summary>
public class DanceGroupChallengeScoreUI_Control : UIWnd
{
    private const int DancerCount = 4;

    [SerializeField]
    private UILabel[] m_Names;
    [SerializeField]
    private UILabel[] m_Marks;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_dancegroupchallengescore; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        List<RoomPlayer> dancers = new List<RoomPlayer>();
        for (int i = 0; i < DancerCount; ++i)
        {
            RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (player != null && player.MarkInfo.Place > 0)
            {
                dancers.Add(player);
            }
        }
        dancers.Sort((a, b) => a.MarkInfo.Place.CompareTo(b.MarkInfo.Place));

        for (int i = 0; i < DancerCount; ++i)
        {
            bool show = i < dancers.Count;
            m_Names[i].gameObject.SetActive(show);
            m_Marks[i].gameObject.SetActive(show);
            if (show)
            {
                m_Names[i].text = dancers[i].RoleName;
                m_Marks[i].text = dancers[i].MarkInfo.Mark.ToString();
            }
        }
        base.OnShowWnd(wndData);
    }

    private void OnClickOK()
    {
        RoomData.DestroyRoom();
        DanceGroupChallengeData.ClearChallengeScoreInfo();
        SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, new BackToWorldData()));
    }
}
