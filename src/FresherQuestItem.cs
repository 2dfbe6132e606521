/*
 * One day entry in the newcomer quest list. It holds its QuestItem, shows a finished or claimable
 * marker, and carries a checkbox whose radio root and controller are set once through
 * SetRadioRoot. OnClickEvent passes a checked state to the controller's OnSelectItem.
 */
using UnityEngine;
using PrideLor.Client.Data.MiShu;
using PrideLor.Client.Network.MiShu;
using PrideLor.Client.Logic.MiShu;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.VIP;

public class FresherQuestItem : DragpanelItem
{
    [SerializeField]
    private UICheckboxExtern m_SelfCheckBox;

    [SerializeField]
    private UILabel m_LabelDay;

    [SerializeField]
    private GameObject m_StateFinish;

    [SerializeField]
    private GameObject m_StateCanFinish;

    private UIFresherQuest_Ctrl m_FresherQuestCtrl;
    private QuestItem m_QuestInfo;

    public QuestItem GetQuestItem
    {
        get { return m_QuestInfo; }
    }

    public void Init(QuestItem info)
    {
        m_QuestInfo = info;
    }

    /// <summary>
    /// Markers show only for in-time quests: HaveAward shows the finished marker, UnAward the
    /// claimable one, and any other state or an out-of-time quest hides both.
    /// </summary>
    public void SetState(QuestState state,bool validTime)
    {
        if (validTime )
        {
            if (state == QuestState.HaveAward)
            {
                m_StateFinish.SetActive(true);
                m_StateCanFinish.SetActive(false);
            }
            else if (state == QuestState.UnAward)
            {
                m_StateCanFinish.SetActive(true);
                m_StateFinish.SetActive(false);
            }
            else
            {
                m_StateCanFinish.SetActive(false);
                m_StateFinish.SetActive(false);
            }
        }
        else
        {
            m_StateCanFinish.SetActive(false);
            m_StateFinish.SetActive(false);
        }
    }

    /// <summary>
    /// The list passes its own transform as the radio root for every item, and setting m_HasInit
    /// lets the list skip this setup when the view is reused.
    /// </summary>
    public void SetRadioRoot(Transform target,UIFresherQuest_Ctrl fresherQuestCtrl)
    {
        m_FresherQuestCtrl = fresherQuestCtrl;
        m_SelfCheckBox.radioButtonRoot = target;
        m_HasInit = true;
    }

    public void SetTitle(string title)
    {
        m_LabelDay.text = title;
    }

    public UICheckboxExtern GetCheckBox()
    {
        return m_SelfCheckBox;
    }

    /// <summary>
    /// Unchecked events are ignored, and nothing is sent before SetRadioRoot has supplied the
    /// controller.
    /// </summary>
    public void OnClickEvent(bool isCheck)
    {
        if (isCheck && m_FresherQuestCtrl != null)
        {
            m_FresherQuestCtrl.OnSelectItem(this);
        }
    }
}
