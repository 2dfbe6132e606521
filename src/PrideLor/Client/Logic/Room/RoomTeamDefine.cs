/*
 * Result codes for joining a dance room team or switching its team mode, and the side names used
 * in heart-beat matches.
 */
namespace PrideLor.Client.Logic.Room
{
    public enum EJoinDanceRoomTeamRes : byte
    {
        Suc = 0,
        NotInRoom = 1,
        InvailColorTeam = 2,
        NotChange = 3,
        NotDancer = 4,
        InReadyState = 5,
    }

    public enum ESwitchDanceRoomTeamModeRes : byte
    {
        Suc = 0,
        NotInRoom = 1,
        NotRoomHost = 2,
        InvalidTeamMode = 3,
        InvalidTeamColor = 4,
        TeamModeNotChange = 5,
    }

    public enum HeartBeatTeam : byte
    {
        NONE = 0,
        LEFT = 1,
        RIGHT = 2,
        MAX = 3,
        /// <summary>
        /// These aliases share values with LEFT and RIGHT, so Enum.ToString on 1 or 2 may return
        /// either name.
        /// </summary>
        GIRL_107 = LEFT,    // the two pairs as CHeartBeatMatch names them
        BOY_006 = RIGHT,
    }
}
