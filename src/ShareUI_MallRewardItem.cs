/*
 * A drag-panel item that keeps the mall share reward tier passed to SetRewardLevItem.
 */
using PrideLor.Client.Network.Activity;

/// <summary>
/// 商城分享活动的一档奖励
/// </summary>
public class ShareUI_MallRewardItem : DragpanelItem
{
    private RewardItemMall m_Info;

    public void SetRewardLevItem(RewardItemMall info, ActivityUI_MallShare control)
    {
        m_Info = info;
    }
}
