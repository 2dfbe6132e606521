
/*
 * Byte-sized recruit reward flags: UnReward 0, HaveReward 1, UnRecivied 2.
 */
namespace PrideLor.Client.Common
{
    public enum RecruitRewardFlag : byte
    {
        UnReward,   
        HaveReward, 
        UnRecivied, 
    }
}
