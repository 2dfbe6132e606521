/*
 * Displays one lantern end-of-game target as an overlapped list item. InitItem stores the
 * LanternEndMultiTarget passed as data, and RefreshItem draws it. Type 2 targets show the achieved
 * and target ranks as sprites. Other types show both values as numbers, colouring the current
 * value by whether the target is met. The hide, destroy and controller hooks do nothing.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Lantern;

public class LanternScoreItem : OverlappedItemBase
{
    [SerializeField] private UILabel m_CurrentScore;
    [SerializeField] private UILabel m_TargetScore;
    [SerializeField] private UILabel m_ScoreType;
    [SerializeField] private UISprite m_SpriteCurrent;
    [SerializeField] private UISprite m_SpriteTarget;

    private LanternEndMultiTarget m_MultTarget;

    [SerializeField]
    private Color32 m_ColorValue = Color.white;
    private Color m_DefultColor = new Color(1,1,1,1);
    private Color m_VictoryColor = new Color(0/255f,251/255f,96/255f,1);
      
    public override void InitItem(object data)
    {
        // Data that is not a LanternEndMultiTarget becomes null, and RefreshItem then leaves the
        // labels unchanged.
        m_MultTarget = data as LanternEndMultiTarget;
        RefreshItem();
    }

    public override void RefreshItem()
    {
        if (m_MultTarget != null)
        {
            // The score type text is looked up by a key with the target type number appended.
            string tmpType = SystemTips.GetTipsContent("Lantern_ScoreType_" + m_MultTarget.m_TargetType);
            UIUtils.LabelShow(m_ScoreType, tmpType);

            if (m_MultTarget.m_TargetType == 2)
            {
                UIUtils.SetActive(m_TargetScore, false);
                UIUtils.SetActive(m_CurrentScore, false);
                UIUtils.SpriteShow(m_SpriteCurrent, GetTypeName(m_MultTarget.m_GetMask));
                UIUtils.SpriteShow(m_SpriteTarget, GetTypeName(m_MultTarget.m_TargetMask));
            }
            else
            {
                UIUtils.SetActive(m_SpriteCurrent, false);
                UIUtils.SetActive(m_SpriteTarget, false);

                m_TargetScore.color = m_DefultColor;

                // Type 4 counts as met when the current value is not above the target. For
                // example, 5 against 3 uses m_ColorValue, and 3 against 3 uses the victory colour.
                if (m_MultTarget.m_TargetType == 4)
                {
                    if (m_MultTarget.m_GetMask > m_MultTarget.m_TargetMask)
                    {
                        m_CurrentScore.color = m_ColorValue;
                    }
                    else
                    {
                        m_CurrentScore.color = m_VictoryColor;
                    }
                }
                else
                {
                    // Other types are met at or above the target. For example, 80 against 100 uses
                    // m_ColorValue, and 100 against 100 uses the victory colour.
                    if (m_MultTarget.m_GetMask < m_MultTarget.m_TargetMask)
                    {
                        m_CurrentScore.color = m_ColorValue;
                    }
                    else
                    {
                        m_CurrentScore.color = m_VictoryColor;
                    }
                }

                UIUtils.LabelShow(m_CurrentScore, m_MultTarget.m_GetMask.ToString());
                UIUtils.LabelShow(m_TargetScore, m_MultTarget.m_TargetMask.ToString());
            }
        }
    }

    public override void OnHideItem()
    {
    }

    public override void DestroyItem()
    {
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
    }

    private string GetTypeName(uint rank)
    {
        // A rank outside the listed cases returns null as the sprite name.
        string spriteName = null;
        switch (rank)
        {
            case (int)LanternScoreType.Rank_S:
                { spriteName = "pingfen_a"; } break;
            case (int)LanternScoreType.Rank_A:
                { spriteName = "pingfen_b"; } break;
            case (int)LanternScoreType.Rank_B:
                { spriteName = "pingfen_c"; } break;
            case (int)LanternScoreType.Rank_C:
                { spriteName = "pingfen_d"; } break;
            case (int)LanternScoreType.Rank_SS:
                { spriteName = "pingfen_s"; } break;
            case (int)LanternScoreType.Rank_SSS:
                { spriteName = "pingfen_ss"; } break;
            default:
                break;
        }
        return spriteName;
    }
}
