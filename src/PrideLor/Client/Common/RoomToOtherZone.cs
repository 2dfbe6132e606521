
/*
 * Byte-sized target zones Zone_World 0 through Zone_LanternRoom 4, with Zone_Max 5.
 */
namespace PrideLor.Client.Common
{
    public enum RoomToOtherZone : byte
    {
        Zone_World,
        Zone_Lobby,
        Zone_NormalRoom,
        Zone_AmuseRoom,
        Zone_LanternRoom,
        Zone_Max,
    }
}
