/*
 * Draws a progress bar toward the charm score needed for the next charm level.
 * InitDataLWStarTarget takes the target from static data and resets the bar to empty. RefreshScore
 * then sets a new goal fill from the player's score after the cloth bonus, capped at the target.
 * Update animates the fill, marker position and effect width toward that goal. When a score above
 * the target makes the animation arrive, the target effect plays.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.LWStar;
using PrideLor.Client.Logic.LWStar;
public class UILWStar_PromotionTargetScore : MonoBehaviour {
    #region
    [SerializeField]
    private GameObject m_GoTarget;
    [SerializeField]
    private GameObject m_GoCurPoint;
    [SerializeField]
    private GameObject m_GoCurPointNeedHide;
    [SerializeField]
    private CSpriteNumber m_SpnTargetScore;
    [SerializeField]
    private CSpriteNumber m_SpnPlayerScore;
    [SerializeField]
    private UISprite m_SpriteScoreBar;
    [SerializeField]
    private Vector3 m_VecStartPos = Vector3.zero;
    [SerializeField]
    private float m_fMaxPosX = 210f;
    [SerializeField]
    private float m_fMaxBarLength = 455f;
    [SerializeField]
    private GameObject m_GoEffect;
    [SerializeField]
    private float m_fMaxEffectLength = 45.5f;
    [SerializeField]
    private PlayMakerFSM m_FsmTargetEffect;
    [SerializeField]
    ParticleSystem[] m_ParticleSys;

    /// <summary>
    /// Target score for the next charm level; kept from the previous call if no promote way is
    /// found.
    /// </summary>
    private uint m_nTargetScore;
    private uint m_nPlayerScore;

    /// <summary>
    /// Animated fill and the fill it moves toward, both as a fraction of the target (0 to 1).
    /// </summary>
    private float m_fCurAmount;
    private float m_fDesAmount;

    /// <summary>
    /// Set only when the scaled score is strictly above the target; a score equal to the target
    /// fills the bar but plays no effect.
    /// </summary>
    private bool m_bGetTarget;
    #endregion

    
    public void InitDataLWStarTarget()
    {
        UIUtils.SetActive(m_GoTarget, true);

        m_nPlayerScore = 0;
        m_bGetTarget = false;

       // Looks up the next level (CharmLevel + 1), because the bar shows progress toward
       // promotion.
       CPromoteWay pww = PrideLor.Client.Data.StaticData.LWStarDataMgr.GetPromoteWayByCharmLv(LWStarData.CharmLevel+1);
       if (pww != null)
       {
           m_nTargetScore = (uint)pww.TargetScore;

       }

        m_SpnTargetScore.SetScore((int)m_nTargetScore);

        m_GoCurPointNeedHide.SetActive(true);
        m_GoCurPoint.transform.localPosition = m_VecStartPos;
        m_GoEffect.transform.localScale = new Vector3(0.1f, 0.4f, 1f);

        m_SpriteScoreBar.fillAmount = 0;

        RefreshScore(m_nPlayerScore);
    }

    

    /// <summary>
    /// The label shows the raw score, while the bar uses the bonus-scaled score.
    /// </summary>
    public void RefreshScore(uint playerScore)
    {
        m_nPlayerScore = CalcedScore(playerScore);
        m_SpnPlayerScore.SetScore((int)playerScore );

        if (m_nPlayerScore > m_nTargetScore)
        {
            m_bGetTarget = true;
            m_nPlayerScore = m_nTargetScore; 
        }

        // The animation starts from the fill shown now, so a new score continues smoothly from
        // there.
        m_fCurAmount = m_SpriteScoreBar.fillAmount;
        m_fDesAmount = (float)m_nPlayerScore / (float)m_nTargetScore;
    }



    /// <summary>
    /// Advances only on every third frame, by one frame's deltaTime. At 60 fps that adds about
    /// 0.017 every 0.05 s, so a full bar takes about 3 seconds.
    /// </summary>
    void Update()
    {
        if (Time.frameCount % 3 == 0)
            MoveBar(Time.deltaTime);
    }

    void MoveBar(float time)
    {

        // Only moves forward; a smaller goal leaves the bar where it is.
        if (m_fCurAmount < m_fDesAmount)
        {
            bool isGetTarget = false;
            m_fCurAmount += time;
            if (m_fCurAmount >= m_fDesAmount)
            {
                isGetTarget = true;
                m_fCurAmount = m_fDesAmount;
            }

            m_SpriteScoreBar.fillAmount = m_fCurAmount;

            float fCurLength = m_fCurAmount * m_fMaxBarLength;

            Vector3 vecPos = m_VecStartPos;
            vecPos.x += fCurLength;

            // The marker follows the fill over at most 455 units from the start, but stops at x =
            // 210.
            if (vecPos.x >= m_fMaxPosX)
            {
                vecPos.x = m_fMaxPosX;
            }
            
            m_GoCurPoint.transform.localPosition = vecPos;


            // Effect width grows with the fill: a full bar gives x scale 45.5.
            float effectLen = m_fCurAmount * m_fMaxEffectLength;
            Vector3 effectScale = m_GoEffect.transform.localScale;
            effectScale.x = effectLen;
            m_GoEffect.transform.localScale = effectScale;

            if (isGetTarget && m_bGetTarget)
            {
                PlayerGetTargetEffect();
                m_GoCurPointNeedHide.SetActive(false);
            }
            else
            {
                m_GoCurPointNeedHide.SetActive(true);
            }
                
        }
    }


    void PlayerGetTargetEffect()
    {
        m_FsmTargetEffect.SendEvent("Play");
    }

    /// <summary>
    /// Adds the cloth bonus in parts per 10000. For example, with ClothPercentScore 1500, a score
    /// of 200 gives 200 * 11500 / 10000 = 230.
    /// </summary>
    uint CalcedScore(uint playerScore)
    {
        return (uint)((int)playerScore * (10000 + LWStarPromoteData.ClothPercentScore)) / 10000u;
    }

}
