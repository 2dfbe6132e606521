/*
 * Two recruit reward kinds: Acclumulate is 0 and Cycle is 1.
 */
namespace PrideLor.Client.Logic.Activity
{
    public enum RecruitRewardType : byte
    {
        Acclumulate,
        Cycle
    }
}
