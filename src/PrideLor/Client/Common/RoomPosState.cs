
namespace PrideLor.Client.Common
{
    /// <summary>
    /// Open is 0, so an unset slot state reads Open.
    /// </summary>
    public enum RoomPosState : byte
    {
        Open,       
        Close,      
        // The open seat as the room window's seats name it.
        Off = Open,
    }
}
