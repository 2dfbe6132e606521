/*
 * Variant of the Vit panel that shows pending accepts on a swinging icon with a count label. It
 * slides the grid between two world positions with iTween.MoveTo, where the base class scales it,
 * and takes all other behaviour from LanternVitControl.
 */
using UnityEngine;

using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Common;

public class LanternVitControlOld : LanternVitControl
{

    [SerializeField]
    private SwingAnimation_Control m_VitIconAniCtrl;

    /// <summary>
    /// Calls only the shared OnStart and applies no scale to the grid.
    /// </summary>
    void Start()
    {
        this.OnStart();
    }

    protected override void ShowVitAni(int count)
    {
        m_VitIconAniCtrl.ShowTipLabel(count.ToString());
        m_VitIconAniCtrl.PlaySwingAni();
    }
    protected override void HideVitAni()
    {
        m_VitIconAniCtrl.HideTipLabel();
        m_VitIconAniCtrl.StopSwingAni();
    }

    /// <summary>
    /// Same toggle as the base, but in both directions the grid is moved by world position with a
    /// tween.
    /// </summary>
    public override void OnClickVitIcon()
    {
        Vector3 targetPos = Vector3.zero;
        if (m_VitFriendType != ELanternVitType.LANTERN_VIT_NONE)
        {
            m_Blocking.gameObject.SetActive(false);
            RefreshState(ELanternVitType.LANTERN_VIT_NONE);          
            targetPos = m_VitGridOutPos.position;
        }
        else
        {
            m_Blocking.gameObject.SetActive(true);
            RefreshState(ELanternVitType.LANTERN_VIT_SEND);        
            targetPos = m_VitGridInPos.position;
            m_BtnSend.CheckedInstantly = true;
            m_VitFriendGird.ResetFilter(ELanternVitType.LANTERN_VIT_SEND,true);
        }
        iTween.MoveTo(m_VitFriendGird.gameObject, targetPos, m_VitGirdToggleTime);
        RefreshAcceptCount();
    }
}
