/*
 * Displays one first top-up reward in a draggable list by handing its item ID, count and m_nMatune
 * to the goods item widget; a null reward is only logged and leaves the widget as it was.
 */
using UnityEngine;
using PrideLor.Client.Network;
public class FirstReChargeUI_Item : DragpanelItem
{
    [SerializeField]
    private GlobUI_GoodsItem m_RewardItem;

    public void InitRewardItem(RewardItemElem rewardInfo)
    {
        if (rewardInfo != null)
        {
           m_RewardItem.InitGlobItem(rewardInfo.m_nItemID, rewardInfo.m_nCount, rewardInfo.m_nMatune);
        }
        else
        {
            Debug.Log("Init Reward Item Error: rewardInfo is null");
        }
    }
}
