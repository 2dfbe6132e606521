/*
 * Base for assistant panel rows with a go button, where each subclass supplies its jump target. On
 * a click the row first completes guide step 3 if the new-player guide is still at that step. It
 * then either does nothing, adjusts or closes screens already showing for lobby and world targets,
 * or passes the target to GoToTargetControl. The owning MiShuUI_Control comes from
 * SetOverlappedItemCtrl and stays null for any other controller type.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Data.MiShu;
using PrideLor.Client;
using PrideLor.Client.Logic.MiShu;

public abstract class MiShuItemBase : OverlappedItemBase
{
    [SerializeField]
    protected GoToTargetControl m_GoToControl;
    protected MiShuUI_Control m_MiShuCtrl;

    protected abstract JumpType JumpTarget { get; }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        m_MiShuCtrl = ctrl as MiShuUI_Control;
    }

    private void OnClickGoToBtn()
    {
        JumpType jumpTarget = JumpTarget;
        // The guide is advanced before any jump, so this runs even when the target is None.
        if (m_MiShuCtrl != null && m_MiShuCtrl.IsNotCompleteEndGuide() && NewGuideData.m_CurrentStep == 3)
        {
            m_MiShuCtrl.FinishGuideStep(NewGuideStep.TheGuideEnds, 3);
            m_MiShuCtrl.ShowNewGuide();
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }

        if (jumpTarget == JumpType.None)
        {

        }
        else if (UIMgr.IsUIShowing(UIFlag.ui_lobby) && (jumpTarget == JumpType.Target_Lobby || jumpTarget == JumpType.Target_LanternLobby))
        {
            LobbyUI_Ctrl lobby = LobbyUI_Ctrl.lobbycontrol;
            if (lobby != null)
            {
                if (jumpTarget == JumpType.Target_Lobby)
                {
                    lobby.CurLobbyType = LobbyRoomType.NormalRoom;
                }
                else if (jumpTarget == JumpType.Target_LanternLobby)
                {
                    lobby.CurLobbyType = LobbyRoomType.LanternRoom;
                }
            }

            if (m_MiShuCtrl != null)
            {
                m_MiShuCtrl.OnClickClose();
            }
        }
        else if (UIMgr.IsUIShowing(UIFlag.ui_world) && jumpTarget == JumpType.Target_World)
        {
            if (m_MiShuCtrl != null)
            {
                m_MiShuCtrl.OnClickClose();
            }
        }
        else if (m_GoToControl != null)
        {
            m_GoToControl.GotoTarget(jumpTarget);
        }
    }
}
