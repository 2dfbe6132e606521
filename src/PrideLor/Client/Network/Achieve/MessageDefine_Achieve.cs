/*
 * Internal byte codes for an achievement's progress, from incomplete to rewarded, and its
 * category.
 */
namespace PrideLor.Client.Network.Achieve
{
    internal enum AchieveStat : byte
    {
        eNumUnComplete = 0,
        eNumComplete = 1,
        eNumGetReward = 2,
    }

    internal enum AchieveType : byte
    {
        eNumGrow = 0,
        eNumTech = 1,
        eNumSocial = 2,
        eNumOther = 3,
    }
}
