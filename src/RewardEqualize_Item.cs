/*
 * Fills one row with two goods items. m_ItemFrom shows the entry's reward item, and m_ItemTo shows
 * either a money amount or the compensate item.
 */
using UnityEngine;

using PrideLor.Client;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Network;

public class RewardEqualize_Item : MonoBehaviour
{
    [SerializeField]
    GlobUI_GoodsItem m_ItemFrom;
    [SerializeField]
    GlobUI_GoodsItem m_ItemTo;

    public void InitEqualizeItem(EqualizeInfo ei)
    {
        if (m_ItemFrom != null)
        {
            m_ItemFrom.InitGlobItem(ei.m_rewardItem);
        }
        else
        {
            Debug.LogError("RewardEqualize_Item InitEqualizeItem, m_ItemFrom can not be null.");
        }

        // A nonzero m_nValue selects the money form with m_eMoneyType. Only a zero value falls
        // back to m_compensate, so an entry with both set shows money.
        if (m_ItemTo != null)
        {
            //金币
            if (ei.m_nValue != 0)
            {
                m_ItemTo.InitGlobItem(ei.m_eMoneyType, (int)ei.m_nValue);
            }
            //物品
            else
            {
                m_ItemTo.InitGlobItem(ei.m_compensate);
            }
        }
        else
        {
            Debug.LogError("RewardEqualize_Item InitEqualizeItem, m_ItemTo can not be null.");
        }
    }
}
