namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// 商城分享活动的一档奖励
    /// </summary>
    public class RewardItemMall : RewardItem
    {
    }
}
