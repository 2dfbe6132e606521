/*
 * Result codes for creating, entering and leaving a show team and for deleting a clothing group,
 * each with Success = 0. Create and enter results mean the same for codes 1 to 6 and differ only
 * above that; delete and exit results match code for code.
 */
namespace PrideLor.Client.Network.CatWalk
{
    public enum ETShowCreateTeamRes : byte
    {
        ETShowCreateTeamRes_Success = 0,
        ETShowCreateTeamRes_NoGroup = 1,
        ETShowCreateTeamRes_NotEnoughLevel = 2,
        ETShowCreateTeamRes_NotSignedUp = 3,
        ETShowCreateTeamRes_NotPreparingStage = 4,
        ETShowCreateTeamRes_NewMember = 5,
        ETShowCreateTeamRes_InTeam = 6,
        ETShowCreateTeamRes_CreateTeamFailed = 7,
    }

    /// <summary>
    /// Declares no underlying type, so it is int-sized, unlike the three byte-sized results beside
    /// it; a cast from a byte still lands on the same numbers.
    /// </summary>
    public enum ETShowDeleteClothGroupRes
    {
        ETShowDeleteClothGroupRes_Success = 0,
        ETShowDeleteClothGroupRes_NoGroup = 1,
        ETShowDeleteClothGroupRes_NotSignedUp = 2,
        ETShowDeleteClothGroupRes_NotPreparingStage = 3,
        ETShowDeleteClothGroupRes_NotInTeam = 4,
    }

    /// <summary>
    /// Beyond the codes shared with the create result, 7 reports a dismissed team and 8 a full one.
    /// </summary>
    public enum ETShowEnterTeamRes : byte
    {
        ETShowEnterTeamRes_Success = 0,
        ETShowEnterTeamRes_NoGroup = 1,
        ETShowEnterTeamRes_NotEnoughLevel = 2,
        ETShowEnterTeamRes_NotSignedUp = 3,
        ETShowEnterTeamRes_NotPreparingStage = 4,
        ETShowEnterTeamRes_NewMember = 5,
        ETShowEnterTeamRes_InTeam = 6,
        ETShowEnterTeamRes_TeamDismissed = 7,
        ETShowEnterTeamRes_TeamFull = 8,
    }

    public enum ETShowExitTeamRes : byte
    {
        ETShowExitTeamRes_Success = 0,
        ETShowExitTeamRes_NoGroup = 1,
        ETShowExitTeamRes_NotSignedUp = 2,
        ETShowExitTeamRes_NotPreparingStage = 3,
        ETShowExitTeamRes_NotInTeam = 4,
    }
}
