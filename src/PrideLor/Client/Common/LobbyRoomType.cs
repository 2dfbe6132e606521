/*
 * Byte-sized lobby room kinds: None 0, NormalRoom 1, LanternRoom 2.
 */
namespace PrideLor.Client.Common
{
    public enum LobbyRoomType : byte
    {
        None = 0,
        NormalRoom = 1,
        LanternRoom = 2,
    }
}
