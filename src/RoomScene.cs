using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;

/// <summary>
/// The dance room's scene part. It stands the room's players at the scene's places (dancers 0-3,
/// audience 4-7), shows each dancer's ready and host marks and team light, lets the lantern room
/// take its light, and gives the undersea boat's dock. It brings the scene's
/// RoomSceneBehaviourHandler, which plays the players' use of the room's things.
/// </summary>
public class RoomScene : IRoomScene
{
    [SerializeField]
    private Transform[] m_PlayerPos = new Transform[0];
    [SerializeField]
    private GameObject[] m_ReadyMarks = new GameObject[0];
    [SerializeField]
    private GameObject[] m_HostMarks = new GameObject[0];
    [SerializeField]
    private GameObject[] m_BlueLights = new GameObject[0];
    [SerializeField]
    private GameObject[] m_RedLights = new GameObject[0];
    [SerializeField]
    private GameObject m_Light = null;
    // Where a player leaving the undersea boat stands.
    [SerializeField]
    private Transform m_UnderseaBoatDock = null;

    /// <summary>
    /// The room's things are used through the scene's behaviour handler, as in the amusement
    /// scene.
    /// </summary>
    void Awake()
    {
        gameObject.AddComponent<RoomSceneBehaviourHandler>();
    }

    /// <summary>
    /// Sent by the scene switch and by RoomData when players change places.
    /// </summary>
    public void PlayerEnterScene(bool bNewStyle)
    {
        StartCoroutine(IEPlayerEnterScene(bNewStyle));
    }

    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (bNewStyle && mainPlayer != null)
        {
            mainPlayer.CurrentStyle = PlayerStyleType.Room;
        }
        for (int i = 0; i < 8; i++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                NewPlayerEnter(i, player);
            }
        }
        RoomData.UpdatePlayerState();
        yield return null;
    }

    public override void NewPlayerEnter(int nPos, PlayerBase player)
    {
        Transform pos = GetPosTransForm(nPos);
        if (player != null && pos != null)
        {
            player.cachedTransform.position = pos.position;
            player.cachedTransform.rotation = pos.rotation;
        }
        if (player != null)
        {
            player.CurrentStyle = PlayerStyleType.Room;
        }
    }

    public override Transform GetPosTransForm(int nPos)
    {
        return nPos >= 0 && nPos < m_PlayerPos.Length ? m_PlayerPos[nPos] : null;
    }

    /// <summary>
    /// The marks show only while bShow: ready for a ready dancer, host for the host.
    /// </summary>
    public override void ChangePlayerState(int nPos, RoleRoomState state, bool bHost, bool bShow)
    {
        SetMark(m_ReadyMarks, nPos, bShow && state == RoleRoomState.Ready);
        SetMark(m_HostMarks, nPos, bShow && bHost);
    }

    public override void SetLightCurtainState(int nPos, RoomTeamColor teamColor)
    {
        SetMark(m_BlueLights, nPos, teamColor == RoomTeamColor.BLUE);
        SetMark(m_RedLights, nPos, teamColor == RoomTeamColor.RED);
    }

    /// <summary>
    /// The lantern room keeps the room's light apart from the scene.
    /// </summary>
    public void DettachLight()
    {
        if (m_Light != null)
        {
            m_Light.transform.parent = null;
        }
    }

    public Transform GetUnderseaBoatDockTrans()
    {
        return m_UnderseaBoatDock;
    }

    private static void SetMark(GameObject[] marks, int nPos, bool show)
    {
        if (nPos >= 0 && nPos < marks.Length && marks[nPos] != null)
        {
            marks[nPos].SetActive(show);
        }
    }
}
