/*
 * Shows one row for every medal condition, and either asks the server for missing medal info or
 * redraws at once. Rows are pooled: the list grows by cloning the prefab and never shrinks.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Medal;
using UnityEngine;

/// <summary>
/// The list of medals still to be got, one row a medal condition of MedalData. The medals' info is
/// asked for first where the client lacks it; the reply redraws the list.
/// </summary>
public class MedalUI_GettingMedalList : MonoBehaviour
{
    [SerializeField]
    private MedalUI_GettingMedalItem m_preItem = null;

    [SerializeField]
    private UISimpleGrid m_Grid = null;

    private List<MedalUI_GettingMedalItem> m_ListItem = new List<MedalUI_GettingMedalItem>();

    public void InitMedalGetting()
    {
        List<int> medalIDs = new List<int>();
        for (int i = 0; i < MedalData.m_ListMedalCondition.Count; i++)
        {
            medalIDs.Add(MedalData.m_ListMedalCondition[i].m_nRewardMedalID);
        }
        List<int> emptyIDs = MedalData.CheckEmptyIDs(medalIDs);
        if (emptyIDs.Count > 0)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_GetMedalInfo() { m_ListIDs = emptyIDs });
            // The list is not drawn in this branch, so it stays as it was until the reply arrives.
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_GET_MEDALINFO);
        }
        else
        {
            RefreshMedalGettingList();
        }
    }

    public void RefreshMedalGettingList()
    {
        List<MedalConditionInfo> conditions = MedalData.m_ListMedalCondition;
        for (int i = 0; i < conditions.Count; i++)
        {
            // Example: 5 conditions with 3 rows clones 2 more rows. 2 conditions with 3 rows
            // reuses 2 rows and hides the third.
            if (i >= m_ListItem.Count)
            {
                if (m_preItem == null)
                {
                    // Without the prefab no rows can be added, so only the rows that already exist
                    // are filled.
                    break;
                }
                GameObject go = (GameObject)Instantiate(m_preItem.gameObject);
                if (m_Grid != null)
                {
                    m_Grid.AddItemToGrid(go);
                }
                m_ListItem.Add(go.GetComponent<MedalUI_GettingMedalItem>());
            }
            m_ListItem[i].gameObject.SetActive(true);
            m_ListItem[i].InitGettingItem(conditions[i]);
        }
        for (int i = conditions.Count; i < m_ListItem.Count; i++)
        {
            // Spare rows are freed and hidden but not destroyed, so a longer list later can reuse
            // them.
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    public void FreeResources()
    {
        for (int i = 0; i < m_ListItem.Count; i++)
        {
            // Every pooled row is freed, hidden ones included, but the rows themselves stay.
            m_ListItem[i].FreeResources();
        }
    }
}
