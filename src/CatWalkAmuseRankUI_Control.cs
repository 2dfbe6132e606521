using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.CatWalk;

/// <summary>
/// The cat-walk room's ranking of its dance group's members, as the top-list reply gives it: a
/// row a member in rank order, with the member's addition, and the player's own rank, where 0
/// (not ranked) shows the no-rank mark instead.
/// </summary>
public class CatWalkAmuseRankUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_LabelMyRank;
    [SerializeField]
    private GameObject m_NoRank;
    [SerializeField]
    private UIGrid m_Grid;

    /// <summary>
    /// The row of a member, hidden; a copy of it goes into the grid for each member.
    /// </summary>
    [SerializeField]
    private UILabel m_ItemPrefab;

    private List<GameObject> m_Items = new List<GameObject>();

    public override UIFlag UIID
    {
        get { return UIFlag.ui_catwalkamuserank; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        GameMSG_S2C_TShow_GetTopListRes topList = wndData.ExData as GameMSG_S2C_TShow_GetTopListRes;
        byte myRank = topList != null ? topList.m_nMyRank : (byte)0;
        m_NoRank.SetActive(myRank == 0);
        m_LabelMyRank.gameObject.SetActive(myRank != 0);
        m_LabelMyRank.text = myRank.ToString();

        for (int i = 0; i < m_Items.Count; ++i)
        {
            Destroy(m_Items[i]);
        }
        m_Items.Clear();
        m_ItemPrefab.gameObject.SetActive(false);
        if (topList != null && topList.m_listTopInfos != null)
        {
            for (int i = 0; i < topList.m_listTopInfos.Count; ++i)
            {
                TShowTopInfo info = topList.m_listTopInfos[i];
                GameObject item = NGUITools.AddChild(m_Grid.gameObject, m_ItemPrefab.gameObject);
                item.GetComponent<UILabel>().text = string.Format("{0}  {1}  +{2}", i + 1, info.m_strName, info.m_nAddition);
                item.SetActive(true);
                m_Items.Add(item);
            }
        }
        m_Grid.Reposition();
        base.OnShowWnd(wndData);
    }

    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
}
