/*
 * Builds and plays the versus cut-scene for round switches. InitCutScene runs when fight data
 * arrives; it picks which round marker to show from the add-round flag, the current round and the
 * player's own round, and sets both head icons. At each switch the window calls ResetAni,
 * SetCurRound and PlayAni in that order.
 */
using UnityEngine;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic;

public class CatWalkPKUI_CutScene : MonoBehaviour
{
    [SerializeField]
    private UINumSprite m_picRoundCount = null;

    [SerializeField]
    private GameObject m_objMyRound = null;
    [SerializeField]
    private GameObject m_objAddRound = null;
    [SerializeField]
    private HeadIconTexture m_LeftIcon = null;
    [SerializeField]
    private HeadIconTexture m_RightIcon = null;
    [SerializeField]
    private UILabel m_txtMyTurn = null;
    [SerializeField]
    private GameObject m_objMyTurn = null;

    [SerializeField]
    private UIPanel m_vsPanel = null;
    [SerializeField]
    private TweenAlpha m_taVSobj = null;
    [SerializeField]
    private TweenScale m_tsVSobj = null;
    [SerializeField]
    private TweenPosition m_tpLeftGrid = null;
    [SerializeField]
    private TweenPosition m_tpRightGrid = null;

    public void InitCutScene()
    {
        m_picRoundCount.gameObject.SetActive(false);
        m_objMyRound.SetActive(false);
        m_objAddRound.SetActive(false);

        // Three cases. Not an add round with RoundCount equal to MyRound shows the my-round
        // marker. Any other normal round shows the number. An add round shows neither here,
        // because PlayAni shows the add-round marker.
        if (false == CatWalkBattleData.IsAddRound && CatWalkBattleData.RoundCount == CatWalkBattleData.MyRound)
        {
            m_objMyRound.SetActive(true);
        }
        else
        {
            if (false == CatWalkBattleData.IsAddRound)
            {
                m_picRoundCount.gameObject.SetActive(true);
            }
        }

        // The remaining-turn label shows only before the player's round. For example, RoundCount 1
        // with MyRound 3 shows "3"; RoundCount 3 hides it.
        bool isShowRestTurn = CatWalkBattleData.RoundCount < CatWalkBattleData.MyRound;
        m_objMyTurn.SetActive(isShowRestTurn);
        if (true == isShowRestTurn)
        {
            m_txtMyTurn.text = CatWalkBattleData.MyRound.ToString();
        }

        CatWalkBattlePlayerInfo gtPlayerInfo = CatWalkBattleData.LeftPlayerInfo;
        if (null != gtPlayerInfo)
        {
            m_LeftIcon.gameObject.SetActive(true);
            // A missing side is logged and its icon left as it was; the other side is still set.
            m_LeftIcon.InitHeadIcon(gtPlayerInfo.m_nRoleID, gtPlayerInfo.m_isBoy);
        }
        else
        {
            Debug.LogError("CatWalkPKUI_CutScene InitCutScene,Left CatWalkBattlePlayerInfo can not be null.");
        }

        gtPlayerInfo = CatWalkBattleData.RightPlayerInfo;
        if (null != gtPlayerInfo)
        {
            m_RightIcon.gameObject.SetActive(true);
            m_RightIcon.InitHeadIcon(gtPlayerInfo.m_nRoleID, gtPlayerInfo.m_isBoy);
        }
        else
        {
            Debug.LogError("CatWalkPKUI_CutScene InitCutScene,Right CatWalkBattlePlayerInfo can not be null.");
        }
    }

    public void SetCurRound(int nRound)
    {
        if (null != m_picRoundCount)
        {
            m_picRoundCount.SetNumValue(nRound);
        }
        else
        {
            Debug.LogError("CatWalkPKUI_CutScene SetCurRound, m_picRoundCount can not be null.");
        }
    }

    public void ResetAni()
    {
        // Besides resetting the tweens, the from values are written straight to the targets, so
        // the objects sit in their start pose before PlayAni.
        m_taVSobj.Reset();
        m_tsVSobj.Reset();
        m_tpLeftGrid.Reset();
        m_tpRightGrid.Reset();

        // The scale and alpha come from the VS tweens but are applied to m_vsPanel.
        m_vsPanel.transform.localScale = m_tsVSobj.from;
        m_vsPanel.alpha = m_taVSobj.from;
        m_tpLeftGrid.transform.localPosition = m_tpLeftGrid.from;
        m_tpRightGrid.transform.localPosition = m_tpRightGrid.from;
    }

    public void PlayAni()
    {
        m_taVSobj.Play(true);
        m_tsVSobj.Play(true);
        m_tpLeftGrid.Play(true);
        m_tpRightGrid.Play(true);

        // The add-round marker appears only once the animation starts, not in InitCutScene.
        if (CatWalkBattleData.IsAddRound)
        {
            m_objAddRound.SetActive(true);
        }
    }
}
