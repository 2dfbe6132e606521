/*
 * Builds and refreshes the newcomer quest day list from FresherQuestData. InitItemList resets the
 * pooled views and gives each new view the radio root and controller once. It then binds each view
 * to its quest, checks the current quest's entry, sets the markers and day title, and pins the
 * scroll panel. RefreshItemList re-binds the existing views by position to the latest quests and
 * re-sends the selection for the checked view, so it needs InitItemList to have run first.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.MiShu;
using PrideLor.Client.Network.MiShu;
using PrideLor.Client.Data.MiShu;
using PrideLor.Client.Data.Tips;

public class FresherQuestItemList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_ItemPrefab;

    [SerializeField]
    private UISimpleGrid m_SelfGrid;

    [SerializeField]
    private UIFresherQuest_Ctrl m_FresherQuestUICtrl;
    
    [SerializeField]
    private UIDraggablePanel m_DraggablePanel;
    
    private DragpanelItemCache<FresherQuestItem> m_ItemCache;

    public void InitItemList()
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<FresherQuestItem>(m_ItemPrefab, m_SelfGrid);
        }
        m_ItemCache.ResetCache();
        List<QuestItem> list = FresherQuestData.GetQuests();
        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                FresherQuestItem fresherQuestItem = m_ItemCache.OccupyItem();
                if (fresherQuestItem != null)
                {
                    // Views that were already set up keep their radio root and controller.
                    if (!fresherQuestItem.HasInit())
                    {
                        fresherQuestItem.SetRadioRoot(transform, m_FresherQuestUICtrl);
                    }
                    QuestItem oneQuestItem = list[i];
                    CFresherQuestDoc docMessage = FresherQuestData.GetQuestDocByID(oneQuestItem.m_nQuestID);
                    // A quest without a doc entry still takes a view, but that view is not bound,
                    // marked or titled.
                    if (docMessage != null)
                    {
                        fresherQuestItem.Init(oneQuestItem);
                        if (list[i].m_nQuestID == FresherQuestData.m_CurrentQuest)
                        {
                            // When the current quest's box is already checked, the selection is
                            // sent directly through OnClickEvent before CheckedInstantly is set.
                            if (fresherQuestItem.GetCheckBox().isChecked)
                            {
                                fresherQuestItem.OnClickEvent(true);
                            }
                            fresherQuestItem.GetCheckBox().CheckedInstantly = true;
                        }
                        // A quest counts as in time when its ID is at most the current quest ID;
                        // with current quest 3, quests 1 to 3 get markers and quest 4 shows none.
                        bool validTime = FresherQuestData.GetQuests()[i].m_nQuestID <= FresherQuestData.m_CurrentQuest ? true : false;
                        fresherQuestItem.SetState((QuestState)(oneQuestItem.m_nState), validTime);
                        // The doc's day number is filled into the SevenDay_Day tip text.
                        string day = SystemTips.GetTipsContent("SevenDay_Day", string.Empty, docMessage.m_nDay.ToString());
                        fresherQuestItem.SetTitle(day);
                    }
                }
            }
        }
        m_DraggablePanel.DisableSpring();
        m_DraggablePanel.RestrictWithinBounds(true);
        m_DraggablePanel.ResetPosition();
    }

    public void RefreshItemList()
    {
        // Views are paired with quests by position, matching the one-view-per-quest layout made by
        // InitItemList.
        for (int i = 0; i < m_ItemCache.ItemList.Count; i++)
        {
            // Unlike InitItemList, the view is re-bound here before the doc lookup, so a quest
            // without a doc is still bound but keeps its old markers.
            m_ItemCache.ItemList[i].Init(FresherQuestData.GetQuests()[i]);
            CFresherQuestDoc docMessage = FresherQuestData.GetQuestDocByID(m_ItemCache.ItemList[i].GetQuestItem.m_nQuestID);
            if (docMessage != null)
            {
                bool validTime = FresherQuestData.GetQuests()[i].m_nQuestID <= FresherQuestData.m_CurrentQuest ? true : false;
                m_ItemCache.ItemList[i].SetState((QuestState)(FresherQuestData.GetQuests()[i].m_nState), validTime);
            }
            // Re-sending the checked view's selection gives the controller the newly bound quest.
            if (m_ItemCache.ItemList[i].GetCheckBox().isChecked)
            {
                m_ItemCache.ItemList[i].OnClickEvent(true);
            }
        }
    }
}
