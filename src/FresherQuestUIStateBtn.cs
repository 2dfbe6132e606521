/*
 * Sets the label text and enabled state of the newcomer quest action button from a quest state and
 * whether that quest is in time.
 */
using UnityEngine;
using PrideLor.Client.Data.MiShu;
using PrideLor.Client.Data.Tips;

public class FresherQuestUIStateBtn : MonoBehaviour
{
    [SerializeField]
    private UILabel m_TxtLabel;

    [SerializeField]
    private UIImageButton m_SelfImageButton;

    /// <summary>
    /// Defaults to the Quest_AcceptQuest text on an enabled button. UnAward keeps the button
    /// enabled with Quest_AcceptPrize, Doing shows Quest_AcceptPrize disabled, HaveAward shows
    /// Quest_HaveReward disabled, and any other state keeps the defaults.
    /// </summary>
    private void SetState(QuestState qState)
    {
        string txt = SystemTips.GetTipsContent("Quest_AcceptQuest");
        m_SelfImageButton.isEnabled = true;
        switch (qState)
        {
            case QuestState.UnAward:
                txt = SystemTips.GetTipsContent("Quest_AcceptPrize");
                break;

            case QuestState.Doing:
                txt = SystemTips.GetTipsContent("Quest_AcceptPrize");
                m_SelfImageButton.isEnabled = false;
                break;

            case QuestState.HaveAward:
                txt = SystemTips.GetTipsContent("Quest_HaveReward");
                m_SelfImageButton.isEnabled = false;
                break;
        }
        m_TxtLabel.text = txt;
    }

    public void SetState(QuestState qState, bool validTime)
    {
        // Out-of-time quests always show Quest_AcceptPrize on a disabled button, whatever their
        // state.
        if (validTime)
        {
            SetState(qState);
        }
        else
        {
            string txt = SystemTips.GetTipsContent("Quest_AcceptPrize");
            m_SelfImageButton.isEnabled = false;
            m_TxtLabel.text = txt;
        }
    }


    /// <summary>
    /// Converts 0–255 channels to Unity's 0–1 range with full alpha; 255, 128, 0 gives about 1,
    /// 0.502, 0.
    /// </summary>
    private Color GetColorHelp(float r, float g, float b)
    {
        float r2 = r / 255;
        float g2 = g / 255;
        float b2 = b / 255;

        return new Color(r2, g2, b2, 1);
    }
}
