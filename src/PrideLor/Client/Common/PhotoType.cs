namespace PrideLor.Client.Common
{
    /// <summary>
    /// Small is 0 and Big is 1.
    /// </summary>
    public enum PhotoType : byte
    {
        Small,

        Big,

        // The head in the room window's seats.
        RoomListenUI,

        // The sizes the activity screens name: the magic array's lucky star, the ranking's heads,
        // the red packet's grab list.
        Normal,

        HeadImage,

        Type200
    }
}
