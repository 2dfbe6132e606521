using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

/// <summary>
/// Room window of the dance group ceremony (ui_dancegroupceremonyroom), the main window of both
/// ceremony scenes: it shows the line, the applicant, the rookies in the order of their stands and
/// the time left before the ceremony, as DanceGroupCeremonyData holds them while guests come and
/// go, and its quit button leaves the room after a yes.
/// </summary>
public class DanceGroup_CeremonyRoomWnd : UIMenuWnd
{
    [SerializeField]
    private UILabel m_LabelCurrentLine;
    [SerializeField]
    private UILabel m_LabelApplicant;
    [SerializeField]
    private UILabel m_LabelRookies;
    [SerializeField]
    private UILabel m_LabelCountDown;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_dancegroupceremonyroom; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null && mainPlayer.RoleAttr != null)
        {
            m_LabelCurrentLine.text = mainPlayer.RoleAttr.CurLineName;
        }
        RefreshRoom();
        base.OnShowWnd(wndData);
    }

    private void Update()
    {
        RefreshRoom();
    }

    /// <summary>
    /// The room as DanceGroupCeremonyData holds it; the time left counts whole seconds up.
    /// </summary>
    private void RefreshRoom()
    {
        CeremonyPlayerShowInfo applicant = DanceGroupCeremonyData.m_ApplicantInfo;
        m_LabelApplicant.text = applicant != null ? applicant.m_strPlayerName : string.Empty;

        DanceGroupCeremonyData.SortRookieList();
        List<string> rookies = new List<string>();
        for (int i = 0; i < DanceGroupCeremonyData.m_ListRookieInfos.Count; i++)
        {
            rookies.Add(DanceGroupCeremonyData.m_ListRookieInfos[i].m_strPlayerName);
        }
        m_LabelRookies.text = string.Join("\n", rookies.ToArray());

        CeremonyRoomInfo room = DanceGroupCeremonyData.m_CeremonyRoomInfo;
        float cd = room != null ? room.m_nCeremontyCD : 0f;
        m_LabelCountDown.text = cd > 0f ? Mathf.CeilToInt(cd).ToString() : string.Empty;
    }

    private void OnClickQuitBtn()
    {
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Ceremony_LeaveRoom"), DoQuit);
    }

    /// <summary>
    /// A fake room is left at once; a real one asks the server, whose reply
    /// (DancegroupCeremonyLogic) leaves it.
    /// </summary>
    private void DoQuit()
    {
        if (DanceGroupCeremonyData.IsFakeRoom)
        {
            MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupCeremonyData.QuitCeremonyRoom(0, 0, ECeremonyRoomQuitTo.QuitTo_World));
        }
        else
        {
            GameMsg_C2S_RequestQuitCeremony req = new GameMsg_C2S_RequestQuitCeremony();
            req.m_QuitTo = ECeremonyRoomQuitTo.QuitTo_World;
            NetworkMgr.SendMsg(req);
        }
    }
}
