using PrideLor.Client.Common;

/// <summary>
/// The kinds of room an invitation names, as the room's own type byte (CreateRoomType) gives them.
/// </summary>
public class LogicDefine
{
    public enum ROOM_TYPE : byte
    {
        RT_Normal = CreateRoomType.Normal,
        RT_Lantern = CreateRoomType.Lantern,
    }
}
