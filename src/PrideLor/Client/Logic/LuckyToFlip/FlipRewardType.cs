/*
 * Names the byte-sized flip reward tiers, with None as 0.
 */
namespace PrideLor.Client.Logic.LuckyToFlip
{
    public enum FlipRewardType : byte
    {
        None = 0,
        Rare,       //稀有奖励
        Super,      //特级奖励
        Aggregate   //兼顾奖励
    }
}
