
/*
 * Byte-sized fund reward kinds: None 0, CountReward 1, TimeReward 2.
 */
namespace PrideLor.Client.Common
{
    public enum FundRewardType : byte
    {
        None,   
        CountReward,    
        TimeReward, 
    }
}
