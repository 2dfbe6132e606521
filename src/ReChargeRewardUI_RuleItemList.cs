/*
 * Lays out recharge reward rules from top to bottom, where each rule can have a different height.
 * m_VecItemPos is the running position: each rule view is placed there, and during its own
 * initialisation it calls SetItemPos to move the position down by its measured height. The
 * position restarts at zero on every fill.
 */
using UnityEngine;
using PrideLor.Client.Logic.Charge;
using System.Collections.Generic;

public class ReChargeRewardUI_RuleItemList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_RuleItemPrefab;

    [SerializeField]
    private UISimpleGrid m_SimpleGride;

    private DragpanelItemCache<ReChargeRewardUI_RuleItem> m_ItemCache;

    private Vector3 m_VecItemPos = Vector3.zero;

    public void InitRewardRuleList(List<ChargeRuleInfo> list)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<ReChargeRewardUI_RuleItem>(m_RuleItemPrefab, m_SimpleGride);
        }
        m_ItemCache.ResetCache();
        m_VecItemPos = Vector3.zero;
        // A null list leaves the reset cache empty, and a null rule is logged and takes no view.
        if (list != null)
        {
            for (int i = 0, imax = list.Count; i < imax; i++)
            {
                ChargeRuleInfo info = list[i];
                if (info != null)
                {
                    ReChargeRewardUI_RuleItem item = m_ItemCache.OccupyItem();
                    if (item != null)
                    {
                        // The position must be assigned before InitRewardRuleItem, because that
                        // call advances m_VecItemPos for the next rule.
                        item.transform.localPosition = m_VecItemPos;
                        item.InitRewardRuleItem(i, info, this);
                    }
                    else
                    {
                        Debug.LogWarning("Init Reward rule list waring,ReChargeRewardUI_RuleItem can not be null,Index=" + i);
                    }
                }
                else
                {
                    Debug.LogError("Charge reward rule info is null.");
                }
            }
        }
    }

    public void SetItemPos(Vector3 offset)
    {
        // Only y changes, and subtracting moves downward: offsets of 95 and 60 place the second
        // rule at -95 and the third at -155.
        Vector3 vec = m_VecItemPos;
        vec.y -= offset.y;
        m_VecItemPos = vec;
    }
}
