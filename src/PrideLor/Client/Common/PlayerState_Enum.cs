namespace PrideLor.Client.Common
{
    /// <summary>
    /// The state byte of a player in a room, as the info card reads it: 3 is dancing, as the friend
    /// list reads the same byte.
    /// </summary>
    public enum PlayerState_Enum : byte
    {
        Playing = 3,
    }
}
